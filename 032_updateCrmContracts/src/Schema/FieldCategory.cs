namespace update.Crm.Contracts.Schema
{
    /// <summary>
    /// Where a field comes from; Unknown is 0, the default value.
    /// </summary>
    public enum FieldCategory
    {
        Unknown = 0,
        Core = 1,
        UniqueCore = 2,
        VirtualCore = 3,
        GenericUpdate = 4,
        GenericCustomer = 5,
        GenericPartner = 6,
        WebCustomField = 7,
        GenericVerticalBase = 8,
        VerticalBase = 9,
        VerticalBbBc = 10,
        VerticalBbFs = 11,
        VerticalBcFs = 12
    }
}
