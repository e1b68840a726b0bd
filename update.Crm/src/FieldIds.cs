// The database service applies the data model's field ids to the [FieldIds] classes of assemblies that carry this
// attribute; the base's classes apply in every vertical.
[assembly: update.Crm.Schema.FieldIds(Vertical = update.Lib.Contracts.VerticalType.None)]
