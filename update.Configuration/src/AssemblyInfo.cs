using System.Runtime.CompilerServices;

// The designer, the configuration web plug-in and the CRM web client use this assembly's internal types.
[assembly: InternalsVisibleTo("update.Configuration.Designer")]
[assembly: InternalsVisibleTo("update.Configuration.Web")]
[assembly: InternalsVisibleTo("update.Web")]
// The tests call the data access objects as the designer does.
[assembly: InternalsVisibleTo("update.Configuration.Tests")]
