namespace update.Crm.Contracts.InfoAreaServices
{
    /// <summary>
    /// Resets the current user's default values of an info area.
    /// </summary>
    public interface IResetDefaultValuesCommand : IInfoAreaCommand
    {
    }
}
