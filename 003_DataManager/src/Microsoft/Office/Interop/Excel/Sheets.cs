/*
 * Declares the Excel Sheets collection for COM interop, exposing only enumeration and a default
 * indexer.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DataCommon;

namespace Microsoft.Office.Interop.Excel
{
    [TypeIdentifier, Guid("000208D7-0000-0000-C000-000000000046")]
    [ComImport]
    public interface Sheets : IEnumerable
    {
        /// <summary>
        /// Index goes as a VARIANT, and the sheet returns late-bound through dispatch ID 0.
        /// </summary>
        [IndexerName("_Default")]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }
}
