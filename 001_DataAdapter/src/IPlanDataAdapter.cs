/*
 * Contract for reading and saving a well's plan feature data as a DataTable.
 */
using System.Data;

namespace DataAdapter
{
    public interface IPlanDataAdapter
    {
        DataTable GetData(string wellId, string featureId);

        void SaveData(string wellId, string featureId, DataTable dt);
    }
}
