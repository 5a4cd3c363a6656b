// Excel's interop types as the code uses them; compiled into the Excel stand-in (stubs/Excel).
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{

    /// <summary>
    /// Excel's Range with its GUID. Calls go through IDispatch, so each DispId must stay equal
    /// to Excel's own.
    /// </summary>
    [ComImport, Guid("00020846-0000-0000-C000-000000000046"), 
     InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Range
    {
        /// <summary>
        /// Returns the whole columns that this range spans, for example so they can be sized or
        /// formatted together.
        /// </summary>
        Range EntireColumn
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(246)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// DispId 0 is the COM default member, so this indexer reaches Range's default member. Both
        /// indices are optional VARIANTs, so one of them may be left out. The result is dynamic, so
        /// members of the returned cell bind at run time.
        /// </summary>
        [IndexerName("_Default")]
        dynamic this[[In, MarshalAs(UnmanagedType.Struct), Optional] object RowIndex, [In, MarshalAs(UnmanagedType.Struct), Optional] object ColumnIndex]
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(0)]
            [param: In, MarshalAs(UnmanagedType.Struct), Optional]
            set;
        }

        /// <summary>
        /// Item under its own DispId 170, exposed as explicit get_Item and set_Item methods. Unlike
        /// the indexer, RowIndex is required here, while ColumnIndex stays optional.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), SpecialName, DispId(170)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Item([In, MarshalAs(UnmanagedType.Struct)] object RowIndex, [In, MarshalAs(UnmanagedType.Struct), Optional] object ColumnIndex);

        [MethodImpl(MethodImplOptions.PreserveSig), SpecialName, DispId(170)]
        void set_Item([In, MarshalAs(UnmanagedType.Struct)] object RowIndex, [In, MarshalAs(UnmanagedType.Struct), Optional] object ColumnIndex, [In, MarshalAs(UnmanagedType.Struct), Optional] object value);

        /// <summary>
        /// Resizes the range's columns or rows to fit their contents, and Excel's return value
        /// comes back as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(237)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object AutoFit();

        /// <summary>
        /// Get and set share one DispId because IDispatch selects property get or put through its
        /// invoke flags, not through separate ids. The same holds for every property in this file.
        /// </summary>
        object NumberFormat { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.PreserveSig), DispId(193)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.PreserveSig), DispId(193)] set; }

        /// <summary>
        /// Works like NumberFormat, but the format codes are read and written in the user's locale.
        /// </summary>
        object NumberFormatLocal { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x449)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x449)] set; }

        /// <summary>
        /// Takes Excel's numeric alignment constants wrapped in a VARIANT.
        /// </summary>
        object HorizontalAlignment { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x88)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.PreserveSig), DispId(0x88)] set; }

        /// <summary>
        /// Each read asks Excel for the data validation object of this range.
        /// </summary>
        Validation Validation
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1387)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Reads and writes cell values without Excel's Currency and Date conversions. For a
        /// multi-cell range the value is a two-dimensional array.
        /// </summary>
        object Value2
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1388)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1388)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }

    /// <summary>
    /// Being enumerable lets a foreach walk the sheets. The indexer at DispId 0 accepts either a
    /// 1-based position or a sheet name as Index.
    /// </summary>
    [ComImport, Guid("000208D7-0000-0000-C000-000000000046")]
    public interface Sheets : IEnumerable
    {
        /// <summary>
        /// LCIDConversion(4) makes the runtime pass the locale id as a fifth native argument after
        /// Before, After, Count and Type.
        /// </summary>
        [LCIDConversion(4)]
        [DispId(0xb5)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, Optional, MarshalAs(UnmanagedType.Struct)] object Before, [In, Optional, MarshalAs(UnmanagedType.Struct)] object After, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Count, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);

        [IndexerName("_Default")]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }

    [ComImport, Guid("0002442F-0000-0000-C000-000000000046"), 
     InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Validation
    {
        /// <summary>
        /// Type, AlertStyle and Operator go to Excel as integers. For example,
        /// Add(xlValidateWholeNumber, xlValidAlertStop, xlBetween, 1, 10) admits only whole numbers
        /// from 1 to 10.
        /// </summary>
        [DispId(181), MethodImpl(MethodImplOptions.PreserveSig)]
        void Add([In] XlDVType Type, [MarshalAs(UnmanagedType.Struct), Optional, In] object AlertStyle, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Operator, [MarshalAs(UnmanagedType.Struct), In, Optional] object Formula1, [In, MarshalAs(UnmanagedType.Struct), Optional] object Formula2);

        /// <summary>
        /// Removes the range's existing validation rule.
        /// </summary>
        [DispId(117), MethodImpl(MethodImplOptions.PreserveSig)]
        void Delete();

        /// <summary>
        /// When true, empty cells pass validation.
        /// </summary>
        bool IgnoreBlank
        {
            [DispId(1606), MethodImpl(MethodImplOptions.PreserveSig)]
            get;
            [DispId(1606), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            set;
        }

        /// <summary>
        /// Controls whether a list rule shows its entries as a dropdown in the cell.
        /// </summary>
        bool InCellDropdown
        {
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1608)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig), DispId(1608)]
            [param: In]
            set;
        }
    }

    [ComImport, DefaultMember("_Default"), Guid("000208DB-0000-0000-C000-000000000046")]
    public interface Workbooks : IEnumerable
    {
        /// <summary>
        /// Template may be an XlWBATemplate value, which gives a workbook with one sheet of that
        /// type, or omitted for Excel's default new workbook. LCIDConversion(1) puts the locale id
        /// after Template.
        /// </summary>
        [DispId(181), LCIDConversion(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Workbook Add([MarshalAs(UnmanagedType.Struct), In, Optional] object Template);
    }

    /// <summary>
    /// Enum values travel to Excel as plain integers, so each must equal Excel's own constant;
    /// their order in the declaration does not matter.
    /// </summary>
    public enum XlDVAlertStyle : int
    {
        xlValidAlertInformation = 3,
        xlValidAlertStop = 1,
        xlValidAlertWarning = 2,
    }

    public enum XlDVType : int
    {
        xlValidateCustom = 7,
        xlValidateDate = 4,
        xlValidateDecimal = 2,
        xlValidateInputOnly = 0,
        xlValidateList = 3,
        xlValidateTextLength = 6,
        xlValidateTime = 5,
        xlValidateWholeNumber = 1,
    }

    /// <summary>
    /// xlBetween and xlNotBetween compare against both Formula1 and Formula2, and the other
    /// operators use Formula1 only.
    /// </summary>
    public enum XlFormatConditionOperator : int
    {
        xlBetween = 1,
        xlEqual = 3,
        xlGreater = 5,
        xlGreaterEqual = 7,
        xlLess = 6,
        xlLessEqual = 8,
        xlNotBetween = 2,
        xlNotEqual = 4,
    }


    /// <summary>
    /// Values for the Template argument of Workbooks.Add.
    /// </summary>
    public enum XlWBATemplate : int
    {
        xlWBATChart = -4109,
        xlWBATExcel4IntlMacroSheet = 4,
        xlWBATExcel4MacroSheet = 3,
        xlWBATWorksheet = -4167,
    }

    /// <summary>
    /// SaveAs uses these, with xlNoChange as the default access mode.
    /// </summary>
    public enum XlSaveAsAccessMode
    {
        xlExclusive = 3,
        xlNoChange = 1,
        xlShared = 2
    }

    [ComImport, Guid("000208DA-0000-0000-C000-000000000046")]
    public interface _Workbook
    {
        /// <summary>
        /// Setting Saved to true marks the workbook as unchanged, so Excel does not prompt to save
        /// it on close.
        /// </summary>
        bool Saved
        {
            [LCIDConversion(0), DispId(298)]
            get;
            [LCIDConversion(0), DispId(298)]
            [param: In]
            set;
        }

        Sheets Worksheets
        {
            [DispId(494)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Writes a copy to Filename while the open workbook keeps its own file name.
        /// </summary>
        [LCIDConversion(1), DispId(175)]
        void SaveCopyAs([MarshalAs(UnmanagedType.Struct), Optional, In] object Filename);

        /// <summary>
        /// Takes twelve optional arguments, followed by the locale id that LCIDConversion(12)
        /// appends. AccessMode is the only argument typed as an enum rather than a VARIANT.
        /// </summary>
        [DispId(0x785), LCIDConversion(12)]
        void SaveAs([In, Optional, MarshalAs(UnmanagedType.Struct)] object Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object FileFormat, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password, [In, Optional, MarshalAs(UnmanagedType.Struct)] object WriteResPassword, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ReadOnlyRecommended, [In, Optional, MarshalAs(UnmanagedType.Struct)] object CreateBackup, [In, Optional, DefaultParameterValue(XlSaveAsAccessMode.xlNoChange)] XlSaveAsAccessMode AccessMode, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ConflictResolution, [In, Optional, MarshalAs(UnmanagedType.Struct)] object AddToMru, [In, Optional, MarshalAs(UnmanagedType.Struct)] object TextCodepage, [In, Optional, MarshalAs(UnmanagedType.Struct)] object TextVisualLayout, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Local);
    }

    [ComImport, Guid("000208D8-0000-0000-C000-000000000046")]
    public interface _Worksheet
    {
        /// <summary>
        /// Cells, Columns and Rows each return a Range over the whole sheet, which the Range
        /// indexer then narrows to particular cells, columns or rows.
        /// </summary>
        Range Cells
        {
            [DispId(238)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        Range Columns
        {
            [DispId(241)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        Range Rows
        {
            [DispId(258)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Setting Name renames the sheet's tab in the workbook.
        /// </summary>
        string Name
        {
            [DispId(110)]
            get;
            [DispId(110)]
            [param: In]
            set;
        }

        /// <summary>
        /// Excel's Range[Cell1, Cell2]: the two cells go through Range's default member.
        /// </summary>
        Range Range
        {
            [DispId(197)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}

namespace Microsoft.Office.Core
{
    /// <summary>
    /// Vertical alignment constants, kept in their own namespace. As with the other enums, each
    /// value must match Excel's.
    /// </summary>
    public enum XlVAlign
    {
        xlVAlignBottom = -4107,
        xlVAlignCenter = -4108,
        xlVAlignDistributed = -4117,
        xlVAlignJustify = -4130,
        xlVAlignTop = -4160
    }
}
