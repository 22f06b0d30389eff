namespace DataCommon
{
    /// <summary>
    /// The work area's storage, as the host platform reports it: 0 XML files, 1 Oracle, 2 SQL
    /// Server.
    /// </summary>
    public enum DataSourceType
    {
        XML,
        ORACLE,
        SQlServer
    }
}
