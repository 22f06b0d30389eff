using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The workbook as Workbooks.Add returns it; its members are those of _Workbook.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("000208DA-0000-0000-C000-000000000046")]
    public interface Workbook : _Workbook
    {
    }
}
