/*
 * An empty object that the query provider accepts as its current data source.
 */
#region Using Directives


#endregion

namespace update.Crm.WebServices.OData
{
    public class ODataContext
    {
		public ODataContext()
		{
		}
    }
}
