/*
 * Declares a dispatch-only COM view of an Excel cell range with just the members the program
 * needs: autofit, indexed cell access, the enclosing full column and the locale-specific number
 * format. Each member is called through IDispatch by its DispId, so those IDs must stay as
 * declared. TypeIdentifier lets this interface stand in for the Excel type that shares its GUID.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeIdentifier, Guid("00020846-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Range
    {
        [DispId(0xed), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object AutoFit();

        /// <summary>
        /// This indexer is the range's default member at DispId 0 under the name _Default, and both
        /// the row and column index are optional VARIANTs.
        /// </summary>
        [IndexerName("_Default")]
        object this[[In, Optional, MarshalAs(UnmanagedType.Struct)] object RowIndex, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ColumnIndex]
        {
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, Optional, MarshalAs(UnmanagedType.Struct)]
            set;
        }

        Microsoft.Office.Interop.Excel.Range EntireColumn
        {
            [DispId(0xf6), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        object NumberFormatLocal
        {
            [DispId(0x449), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(0x449), MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }
}
