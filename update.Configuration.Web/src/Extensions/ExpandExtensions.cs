/*
 * Writes an expand definition as an element named by the caller, holding its name, info area,
 * group, caption and menu names, and description.
 */
namespace update.Configuration.Web.Extensions
{
	using update.Configuration.Contracts;
	using update.Web.Base.Contracts.Channels;

	public static class ExpandExtensions
	{
		public static void Feed(this Expand expand, IChannelWriter writer, string @namespace)
		{
			// Every property is written unconditionally, nulls included.
			writer.WriteElementStart(@namespace);
			writer.Write("name", expand.Name);
			writer.Write("infoAreaId", expand.InfoAreaId);
			writer.Write("fieldGroupName", expand.FieldGroupName);
			writer.Write("headerGroupName", expand.HeaderGroupName);
			writer.Write("tableCaptionName", expand.TableCaptionName);
			writer.Write("menuName", expand.MenuName);
			writer.Write("infoAreaDefaultMenuName", expand.InfoAreaDefaultMenuName);
			writer.Write("description", expand.Description);
			writer.WriteElementEnd();
		}
	}
}
