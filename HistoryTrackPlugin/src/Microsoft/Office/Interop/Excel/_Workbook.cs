/*
 * Declares a COM view of an Excel workbook with three members: saving a copy to a file, reading or
 * setting its Saved flag, and getting its worksheet collection.
 */
using System;

namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("000208DA-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface _Workbook
    {
        /// <summary>
        /// LCIDConversion(1) passes the locale ID as the unmanaged argument right after Filename.
        /// </summary>
        [DispId(0xaf), LCIDConversion(1)]
        void SaveCopyAs([In, Optional, MarshalAs(UnmanagedType.Struct)] object Filename);

        bool Saved
        {
            [LCIDConversion(0), DispId(0x12a)]
            get;
            [DispId(0x12a), LCIDConversion(0)]
            [param: In]
            set;
        }

        Sheets Worksheets
        {
            [DispId(0x1ea)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
