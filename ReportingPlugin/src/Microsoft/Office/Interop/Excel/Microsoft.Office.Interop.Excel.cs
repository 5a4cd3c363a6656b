/*
 * Declares local copies of the Excel interop enums and interfaces used to build and save a
 * workbook: Workbooks.Add creates one, its Worksheets collection yields sheets, Range sets cell
 * values, formats and alignment, and SaveAs or SaveCopyAs writes the file. Each type carries
 * Excel's GUID with TypeIdentifier so the runtime treats it as Excel's own type. Each member's
 * DispId names the Excel member it calls, so changing a GUID or DispId breaks the binding.
 */
namespace Microsoft.Office.Interop.Excel
{
    using Microsoft.Office.Core;
    using Microsoft.CSharp.RuntimeBinder;
    using Microsoft.Office.Interop.Excel;
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Passed as the Template argument of Workbooks.Add; xlWBATWorksheet (-4167) asks Excel for a
    /// new workbook holding a single worksheet.
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlWBATemplate")]
    public enum XlWBATemplate
    {
        xlWBATChart = -4109,
        xlWBATExcel4IntlMacroSheet = 4,
        xlWBATExcel4MacroSheet = 3,
        xlWBATWorksheet = -4167
    }

    /// <summary>
    /// Declared InterfaceIsIDispatch, so each call is made late through IDispatch using the
    /// member's DispId rather than its position in the interface.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("00020846-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Range
    {
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(0xed)]
        object AutoFit();
        /// <summary>
        /// NumberFormat takes Excel's invariant format codes and NumberFormatLocal takes those of
        /// the user's locale; for example the code "@" makes a cell keep what is written into it as
        /// text.
        /// </summary>
        object NumberFormat { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.PreserveSig), DispId(193)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.PreserveSig), DispId(193)] set; }
        object NumberFormatLocal { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x449)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x449)] set; }
        Microsoft.Office.Interop.Excel.Range EntireColumn { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.PreserveSig), DispId(0xf6)] get; }
        object HorizontalAlignment { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x88)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x88)] set; }
        /// <summary>
        /// Default member (DispId 0): range[row, column] returns a cell, with both indexes counted
        /// from 1 as Excel does, and setting it writes the cell value.
        /// </summary>
        [IndexerName("_Default")]
        object this[[In, Optional, MarshalAs(UnmanagedType.Struct)] object RowIndex, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ColumnIndex] { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] get; [param: In, Optional, MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)] set; }
    }

    [ComImport, Guid("000208D7-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface Sheets : IEnumerable
    {
        /// <summary>
        /// LCIDConversion(4) makes the runtime append a locale ID after the four declared
        /// arguments; any argument left out is sent as missing, so Excel applies its default.
        /// </summary>
        [LCIDConversion(4)]
        [DispId(0xb5)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, Optional, MarshalAs(UnmanagedType.Struct)] object Before, [In, Optional, MarshalAs(UnmanagedType.Struct)] object After, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Count, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
        [IndexerName("_Default")]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(0)] get; }
    }

    [ComImport, TypeIdentifier, Guid("000208DA-0000-0000-C000-000000000046")]
    public interface _Workbook
    {
        /// <summary>
        /// Writes a copy to Filename while the open workbook keeps its own file name; the locale ID
        /// is inserted after Filename, at position 1.
        /// </summary>
        [LCIDConversion(1)]
        [DispId(0xaf)]
        void SaveCopyAs([In, Optional, MarshalAs(UnmanagedType.Struct)] object Filename);
        bool Saved { [LCIDConversion(0)][DispId(0x12a)] get; [param: In][LCIDConversion(0)][DispId(0x12a)] set; }
        Microsoft.Office.Interop.Excel.Sheets Worksheets { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x1ee)] get; }
        /// <summary>
        /// Twelve optional arguments are followed by the locale ID at position 12; AccessMode
        /// defaults to xlNoChange when the caller leaves it out.
        /// </summary>
        [DispId(0x785), LCIDConversion(12)]
        void SaveAs([In, Optional, MarshalAs(UnmanagedType.Struct)] object Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object FileFormat, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password, [In, Optional, MarshalAs(UnmanagedType.Struct)] object WriteResPassword, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ReadOnlyRecommended, [In, Optional, MarshalAs(UnmanagedType.Struct)] object CreateBackup, [In, Optional, DefaultParameterValue(XlSaveAsAccessMode.xlNoChange)] XlSaveAsAccessMode AccessMode, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ConflictResolution, [In, Optional, MarshalAs(UnmanagedType.Struct)] object AddToMru, [In, Optional, MarshalAs(UnmanagedType.Struct)] object TextCodepage, [In, Optional, MarshalAs(UnmanagedType.Struct)] object TextVisualLayout, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Local);
    }

    [ComImport, TypeIdentifier, Guid("000208DB-0000-0000-C000-000000000046"), DefaultMember("_Default")]
    public interface Workbooks : IEnumerable
    {
        [LCIDConversion(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0xb5)]
        Microsoft.Office.Interop.Excel.Workbook Add([In, Optional, MarshalAs(UnmanagedType.Struct)] object Template);
    }

    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlSaveAsAccessMode")]
    public enum XlSaveAsAccessMode
    {
        xlExclusive = 3,
        xlNoChange = 1,
        xlShared = 2
    }
}
