// The database service applies the data model's field ids to this assembly's [FieldIds] classes in the Bb vertical.
[assembly: update.Crm.Schema.FieldIds(Vertical = update.Lib.Contracts.VerticalType.Bb)]
