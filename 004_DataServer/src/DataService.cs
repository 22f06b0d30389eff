/*
 * Serves as the server's data-access entry point. DataServiceManager builds one IDataService on
 * first request and caches it in a static field, choosing LocalService when the configured server
 * type is 0 and NetService otherwise. LocalService forwards each call to adapters obtained from
 * DataAdapterManager, and routes table reads and writes by the numeric value of the feature id.
 * NetService implements the same interface, but every member throws NotSupportedException, so
 * choosing it makes every call fail.
 */
using System;
using System.Collections.Generic;
using DataAdapter;
using System.Data;
using DataCommon;

namespace DataServer
{
    /// <summary>
    /// Every member throws NotSupportedException, so callers handed this implementation by
    /// DataServiceManager fail on the first call to any method.
    /// </summary>
    public class NetService : IDataService
    {
        #region IDataService 成员

        public string GetWorkAreaLibName()
        {
            throw new NotSupportedException();
        }

        public string GetWorkAreaName()
        {
            throw new NotSupportedException();
        }

        public string GetActiveWorkAreaRes(int flag, string param)
        {
            throw new NotSupportedException();
        }

        public void GetWellTrackDataList(string wellId, ref List<UInt32> lst)
        {
            throw new NotSupportedException();
        }

        public System.Data.DataTable GetData(string wellId, string featureId)
        {
            throw new NotSupportedException();
        }

        public void SaveData(string wellId, string featureId, System.Data.DataTable dt)
        {
            throw new NotSupportedException();
        }

        public byte[] GetSingleWellFile(string wellId, string featureId, string fileName)
        {
            throw new NotSupportedException();
        }

        public string GetCurvePoints(string wellId, string featureId, string curveName, string fileName)
        {
            throw new NotSupportedException();
        }

        #endregion
    }

    public class DataServiceManager
    {
        /// <summary>
        /// Holds the one instance shared by all callers and is never replaced once set, so the
        /// server type is read only on the first CreateService call.
        /// </summary>
        private static IDataService _service;

        public static IDataService CreateService()
        {
            if (_service == null)
            {
                // Only type 0 selects local adapters; any other value selects NetService.
                if (ConfigManager.GetDataSeverType() == 0)
                {
                    _service = new LocalService();
                }
                else
                {
                    _service = new NetService();
                }
            }
            return _service;
        }
    }

    /// <summary>
    /// Requests a fresh adapter from DataAdapterManager on each call instead of keeping one.
    /// </summary>
    public class LocalService : IDataService
    {
        #region IDataService 成员

        public string GetWorkAreaLibName()
        {
            return DataAdapterManager.CreateIWorkAreaDataAdapter().GetWorkAreaLibName();
        }

        public string GetWorkAreaName()
        {
            return DataAdapterManager.CreateIWorkAreaDataAdapter().GetWorkAreaName();
        }

        public string GetActiveWorkAreaRes(int flag, string param)
        {
            return DataAdapterManager.CreateIWorkAreaDataAdapter().GetActiveWorkAreaRes(flag, param);
        }

        /// <summary>
        /// 获取测量的轨迹数据列表
        /// </summary>
        public void GetWellTrackDataList(string wellId, ref List<UInt32> lst)
        {
            // The caller's list is passed on by reference, so whatever the work-area adapter adds
            // to it or assigns to it reaches the caller.
            DataAdapterManager.CreateIWorkAreaDataAdapter().GetWellTrackDataList(wellId, ref lst);
        }

        public System.Data.DataTable GetData(string wellId, string featureId)
        {
            // featureId must be an integer string; int.Parse throws on null or non-numeric input
            // before any adapter is created. Ids above 10000 go to the single-well adapter and the
            // rest to the plan adapter: "10001" reads single-well data, while "10000" and "25"
            // read plan data.
            int id = int.Parse(featureId);
            if (id > 10000)
            {
                //单井
                ISingleWellDataAdapter swAdapter = DataAdapterManager.CreateISingleWellDataAdapter(featureId);
                return swAdapter.GetData(wellId, featureId);
            }
            else
            {
                //方案
                IPlanDataAdapter plAdapter = DataAdapterManager.CreateIPlanDataAdapter(featureId);
                return plAdapter.GetData(wellId, featureId);
            }
        }

        public void SaveData(string wellId, string featureId, System.Data.DataTable dt)
        {
            // Uses the same threshold as GetData, so a table read with a given featureId is saved
            // back through the same kind of adapter.
            int id = int.Parse(featureId);
            if (id > 10000)
            {
                //单井
                ISingleWellDataAdapter swAdapter = DataAdapterManager.CreateISingleWellDataAdapter(featureId);
                swAdapter.SaveData(wellId, featureId, dt);
            }
            else
            {
                //方案
                IPlanDataAdapter plAdapter = DataAdapterManager.CreateIPlanDataAdapter(featureId);
                plAdapter.SaveData(wellId, featureId, dt);
            }
        }


        public byte[] GetSingleWellFile(string wellId, string featureId, string fileName)
        {
            // There is no threshold check here: the single-well adapter is used for any featureId,
            // including ids that GetData would send to the plan adapter.
            ISingleWellDataAdapter swAdapter = DataAdapterManager.CreateISingleWellDataAdapter(featureId);
            return swAdapter.GetFileEntity(wellId, featureId, fileName);
        }

        /// <summary>
        /// 获取数据点的集合字符串
        /// </summary>
        /// <param name="curveName">数据名称</param>
        /// <param name="fileName">数据文件名称</param>
        public string GetCurvePoints(string wellId, string featureId, string curveName, string fileName)
        {
            // featureId only selects the adapter; the adapter's GetCurvePoints receives just the
            // well, curve name and file name.
            ISingleWellDataAdapter swAdapter = DataAdapterManager.CreateISingleWellDataAdapter(featureId);
            return swAdapter.GetCurvePoints(wellId, curveName, fileName);
        }

        #endregion
    }
}
