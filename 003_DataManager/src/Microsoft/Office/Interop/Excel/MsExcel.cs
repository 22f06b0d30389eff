using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Local COM type equivalence stub; the Guid and DispIds must match Excel's _Workbook interface
    /// or late-bound calls resolve to the wrong member.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.Guid("000208DA-0000-0000-C000-000000000046")]
    [global::System.Runtime.InteropServices.TypeIdentifier]
    public interface _Workbook
    {
        /// <summary>
        /// Setting Saved to true marks the workbook unchanged, so closing it does not prompt to
        /// save.
        /// </summary>
        bool Saved
        {
            [global::System.Runtime.InteropServices.DispId(298)]
            [global::System.Runtime.InteropServices.LCIDConversion(0)]
            get;
            // Getter and setter share DispId 298; both are one COM property and must keep the same
            // id.
            [global::System.Runtime.InteropServices.DispId(298)]
            [global::System.Runtime.InteropServices.LCIDConversion(0)]
            [param: global::System.Runtime.InteropServices.In()]
            set;
        }

        /// <summary>
        /// Returns the workbook's sheet collection; items are fetched through the Sheets indexer as
        /// IDispatch objects.
        /// </summary>
        Sheets Worksheets
        {
            [global::System.Runtime.InteropServices.DispId(494)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Parameter order must follow the COM signature exactly, since arguments bind by position;
        /// pass Type.Missing for any omitted object argument.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1925)]
        [global::System.Runtime.InteropServices.LCIDConversion(12)]
        void SaveAs([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Optional] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Filename, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Optional] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object FileFormat, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Optional] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Password, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Optional] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object WriteResPassword, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Optional] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object ReadOnlyRecommended, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Optional] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object CreateBackup, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Optional, global::System.Runtime.InteropServices.DefaultParameterValue(global::Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange)] global::Microsoft.Office.Interop.Excel.XlSaveAsAccessMode AccessMode, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Optional] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object ConflictResolution, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Optional] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object AddToMru, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Optional] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object TextCodepage, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Optional] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object TextVisualLayout, [global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.Optional] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Local);
    }

    /// <summary>
    /// Enum values are sent to Excel as raw integers, so they must not be renumbered.
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlWBATemplate")]
    public enum XlWBATemplate
    {
        /// <summary>
        /// Negative values are Excel's own constants and are kept as they are.
        /// </summary>
        xlWBATChart = -4109,
        xlWBATExcel4IntlMacroSheet = 4,
        xlWBATExcel4MacroSheet = 3,
        /// <summary>
        /// Passing this to Workbooks.Add creates a workbook with a single worksheet.
        /// </summary>
        xlWBATWorksheet = -4167
    }
}
