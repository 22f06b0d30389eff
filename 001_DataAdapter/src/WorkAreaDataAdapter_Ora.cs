/*
 * Work-area adapter for an Oracle source in which every member throws NotImplementedException.
 * DataAdapterManager creates it when the configured source type is ORACLE and caches it. Every
 * later call on the returned object therefore throws.
 */
using System;
using System.Collections.Generic;
using DataCommon;

namespace DataAdapter
{
    public class WorkAreaDataAdapter_Ora:IWorkAreaDataAdapter
    {
        #region IWorkAreaDataAdapter 成员

        public string GetWorkAreaLibName()
        {
            throw new NotImplementedException();
        }

        public string GetWorkAreaName()
        {
            throw new NotImplementedException();
        }

        public string GetActiveWorkAreaRes(int flag, string param)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws before touching lst, so the caller's list is left as it was.
        /// </summary>
        public void GetWellTrackDataList(string wellId, ref List<uint> lst)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
