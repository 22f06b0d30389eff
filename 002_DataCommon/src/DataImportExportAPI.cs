/*
 * Declares entry points into a native library for work area queries, data import and layer and
 * curve lookups. The static constructor calls InitPlugX before the first use of any member of the
 * class, so every other entry point runs after that setup. Entries that return strings use the
 * Unicode charset. Entries that fill StringBuilder buffers use Ansi.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace DataCommon
{
    public class DataImportExportAPI
    {
        //动态库的路径
        const string EPDataDll = @"..\EPDataImportExport.dll";

        [DllImport(EPDataDll, CharSet = CharSet.Unicode)]
        public static extern bool InitPlugX();

        [DllImport(EPDataDll)]
        public static extern void FreePlugX();

        [DllImport(EPDataDll, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern string GetWorkAreaLibPath(int pid, int cid);

        [DllImport(EPDataDll, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern string GetWorkAreaLibName(int flag);

        /// <summary>
        /// No calling convention is given, so the default platform convention applies, unlike the
        /// Cdecl entries.
        /// </summary>
        [DllImport(EPDataDll)]
        public static extern int GetWorkAreaType();

        [DllImport(EPDataDll, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern string GetActiveWorkAreaRes(int pid, string para);

        [DllImport(EPDataDll, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern string GetActiveWorkAreaPath(int pid, int cid);

        /// <summary>
        /// Each StringBuilder is passed as an ANSI buffer the native side can write into, bounded
        /// by the builder's capacity. type is passed by reference so the callee can change it.
        /// </summary>
        [DllImport(EPDataDll, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 PM_ImportData(ref Int32 type, StringBuilder name, StringBuilder data);

        [DllImport(EPDataDll, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SW_ImportData(ref Int32 type, StringBuilder wellId, StringBuilder data);

        [DllImport(EPDataDll, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetLayerIDName(Int32 type, StringBuilder FeatureName, StringBuilder name);

        [DllImport(EPDataDll, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetCurvePointStr(StringBuilder strFileName, StringBuilder cuverName, StringBuilder strPoint);

        /// <summary>
        /// Runs once per application domain, before the first access to any static member.
        /// </summary>
        static DataImportExportAPI()
        {
            InitPlugX();
        }

    }

}
