using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Lib.Web.Json;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
	public partial class MigrationOverview : DesignerPage
	{
	}
}
