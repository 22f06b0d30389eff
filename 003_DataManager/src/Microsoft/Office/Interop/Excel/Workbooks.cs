/*
 * Declares the Excel Workbooks collection for COM interop, limited to enumeration and Add.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DataCommon;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport, TypeIdentifier, Guid("000208DB-0000-0000-C000-000000000046"), DefaultMember("_Default")]
    public interface Workbooks : IEnumerable
    {
        /// <summary>
        /// Template is an optional VARIANT, such as an XlWBATemplate value, and LCIDConversion(1)
        /// appends the locale ID after it.
        /// </summary>
        [LCIDConversion(1), DispId(181)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Workbook Add([MarshalAs(UnmanagedType.Struct), Optional, In] object Template);
    }
}
