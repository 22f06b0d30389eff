/*
 * Declares the COM Range interface with only the members the export uses: a cell indexer,
 * EntireColumn and AutoFit, each bound by its dispatch id.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The indexer takes one-based row and column indexes and sets a cell's value.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("00020846-0000-0000-C000-000000000046")]
    public interface Range
    {
        /// <summary>
        /// Dispatch id 0 is the default member, so range[row, column] reads and writes through
        /// Range's default property.
        /// </summary>
        [IndexerName("_Default")]
        object this[[In, Optional, MarshalAs(UnmanagedType.Struct)] object RowIndex, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ColumnIndex]
        {
            [DispId(0)]
            get;
            [DispId(0)]
            [param: In]
            set;
        }

        Range EntireColumn
        {
            [DispId(246)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(237)]
        object AutoFit();
    }
}
