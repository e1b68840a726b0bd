namespace update.Configuration.Designer.Lib
{
    /// <summary>
    /// Type of a generated "#" process group in portal_process; Execute is the process kind that
    /// DesignerPage.GetProcessId also passes (5).
    /// </summary>
    internal enum AccessModelRights
    {
        Execute = 5
    }
}
