/*
 * Contract for single-well feature data. It reads and saves a feature's rows as a DataTable,
 * validates a table, and fetches a stored file's bytes or a curve's points by name.
 */
using DataCommon;
using System.Data;

namespace DataAdapter
{
    public interface ISingleWellDataAdapter
    {
        DataTable GetData(string wellId, string featureId);
        byte[] GetFileEntity(string wellId, string featureId, string fileName);
        string GetCurvePoints(string wellId, string curveName, string fileName);

        void ValidateData(DataTable dt);

        void SaveData(string wellId, string featureId, DataTable dt);
    }
}
