namespace DataAdapter
{
    /// <summary>
    /// Plan data (DEVIATEWELL) is stored in the well's file like a single-well feature table.
    /// </summary>
    public class PlanWellDataAdapter_XML : SingleWellDataAdapter_XML, IPlanDataAdapter
    {
    }
}
