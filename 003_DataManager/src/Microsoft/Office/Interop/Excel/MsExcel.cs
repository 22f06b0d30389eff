/*
 * Declares a narrow COM interop view of the Excel workbook interface and its template enum, so
 * managed code can reach the listed members through their dispatch IDs. The GUID ties the
 * interface to the COM type, and TypeIdentifier lets it count as the same type as a matching
 * interop declaration.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport]
    [Guid("000208DA-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    public interface _Workbook
    {
        /// <summary>
        /// The getter and setter share dispatch ID 298, and LCIDConversion(0) puts a locale ID at
        /// unmanaged argument index 0.
        /// </summary>
        bool Saved
        {
            [DispId(298)]
            [LCIDConversion(0)]
            get;
            [DispId(298)]
            [LCIDConversion(0)]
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
        /// Twelve optional arguments, Filename through Local; LCIDConversion(12) adds the locale ID
        /// as the thirteenth. AccessMode defaults to xlNoChange, and the others travel as VARIANTs.
        /// </summary>
        [DispId(1925)]
        [LCIDConversion(12)]
        void SaveAs([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object Filename, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object FileFormat, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object Password, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object WriteResPassword, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object ReadOnlyRecommended, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object CreateBackup, [In] [Optional, DefaultParameterValue(XlSaveAsAccessMode.xlNoChange)] XlSaveAsAccessMode AccessMode, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object ConflictResolution, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object AddToMru, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object TextCodepage, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object TextVisualLayout, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object Local);
    }

    /// <summary>
    /// Values must match Excel's constants exactly, negatives included, since they cross as plain
    /// integers.
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlWBATemplate")]
    public enum XlWBATemplate
    {
        xlWBATChart = -4109,
        xlWBATExcel4IntlMacroSheet = 4,
        xlWBATExcel4MacroSheet = 3,
        xlWBATWorksheet = -4167
    }
}
