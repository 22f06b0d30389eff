/*
 * Two Excel enums, each with only the one member used. TypeIdentifier matches them to Excel's own
 * types by library id and name.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlFileFormat")]
    public enum XlFileFormat
    {
        xlAddIn = 18
    }

    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlSaveAsAccessMode")]
    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1
    }
}
