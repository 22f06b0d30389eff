/*
 * Contract for work-area queries: library and area names, an active resource by flag, and a well's
 * track list.
 */
using System.Collections.Generic;

namespace DataAdapter
{
    public interface IWorkAreaDataAdapter
    {

        string GetWorkAreaLibName();

        string GetWorkAreaName();

        string GetActiveWorkAreaRes(int flag, string param);

        /// <summary>
        /// Results come back through lst rather than a return value. Because lst is passed by ref,
        /// an implementation may replace the caller's list object as well as change its contents.
        /// </summary>
        void GetWellTrackDataList(string wellId, ref List<uint> lst);
    }



}
