using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Only the members the export calls are declared; `new Application()` creates the coclass.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("000208D5-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        Workbooks Workbooks
        {
            [DispId(572)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(302)]
        void Quit();
    }
}
