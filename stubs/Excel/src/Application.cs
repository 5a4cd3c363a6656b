// Stand-in for Excel's Application, Workbook and Worksheet: Excel is a host program that can't be
// had here, so creating the Application fails as it does where Excel is not installed.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            // REGDB_E_CLASSNOTREG, what COM answers for Excel's class where Excel is not installed.
            throw new COMException("Retrieving the COM class factory for component with CLSID {00024500-0000-0000-C000-000000000046} failed due to the following error: 80040154 Class not registered", unchecked((int)0x80040154));
        }

        public Workbooks Workbooks { get { return null; } }
        public Workbook ActiveWorkbook { get { return null; } }
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }

        public void Quit()
        {
        }
    }

    public interface Workbook : _Workbook
    {
    }

    public interface Worksheet : _Worksheet
    {
    }
}
