using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Cells and Columns return ranges; Cells[row, column] is one-based.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("000208D8-0000-0000-C000-000000000046")]
    public interface Worksheet
    {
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
    }
}
