/*
 * Declares the data-access contract that LocalService and NetService both implement. It covers
 * work-area details, well track lists, table reads and saves keyed by well and feature id,
 * single-well file bytes, and curve point strings.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DataServer
{
    public interface IDataService
    {

        string GetWorkAreaLibName();

        string GetWorkAreaName();

        string GetActiveWorkAreaRes(int flag, string param);


        /// <summary>
        /// 获取测量的轨迹数据列表
        /// </summary>
        void GetWellTrackDataList(string wellId, ref List<UInt32> lst);
       
        /// <summary>
        /// 读取指定井号的指定表格的数据，读取到的数据存到DataTable。
        /// </summary>
        /// <param name="wellId">井号</param>
        /// <param name="featureId">数据类型编号</param>
        /// <returns>存数查询到数据的DataTalbe</returns>
        DataTable GetData(string wellId, string featureId);

        /// <summary>
        /// featrueId is parsed as an integer by LocalService and routed with the same threshold as
        /// GetData.
        /// </summary>
        void SaveData(string wellId, string featrueId, DataTable dt);


        byte[] GetSingleWellFile(string wellId, string featrueId, string fileName);

        string GetCurvePoints(string wellId, string featureId, string curveName, string fileName);
    }
}
