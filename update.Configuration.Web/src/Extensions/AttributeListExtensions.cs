/*
 * Writes an attribute list as an "attributeList" element holding its name, an optional info area
 * and an "attributes" array of name/value elements. FeedAttributes can also be called on its own
 * to write just that array. Both methods write a null value for a null list.
 */
namespace update.Configuration.Web.Extensions
{
	using System.Diagnostics.CodeAnalysis;
	using update.Configuration.Contracts;
	using update.Web.Base.Contracts.Channels;

	public static class AttributeListExtensions
	{
		public static void Feed(this AttributeList attributeList, IChannelWriter writer)
		{
			// A null list becomes an explicit null value instead of being skipped.
			if (attributeList == null)
			{
				writer.WriteNull();
			}
			else
			{
				writer.WriteElementStart("attributeList");
				writer.Write("name", attributeList.Name);
				// infoAreaId is left out when it is null, while name is always written.
				if (attributeList.InfoAreaId != null)
				{
					writer.Write("infoAreaId", attributeList.InfoAreaId);
				}
				FeedAttributes(attributeList, writer);
				writer.WriteElementEnd();
			}
		}

		public static void FeedAttributes(this AttributeList attributeList, IChannelWriter writer)
		{
			if (attributeList == null)
			{
				writer.WriteNull();
			}
			else
			{
				writer.WriteArrayStart("attributes");
				// The attributes array is always opened and closed, so a null or empty list yields
				// an empty array.
				if (attributeList.Attributes != null && attributeList.Attributes.Length != 0)
				{
					foreach (Attribute attribute in attributeList.Attributes)
					{
						writer.WriteElementStart("attribute");
						writer.Write("name", attribute.Name);
						writer.Write("value", attribute.Value);
						writer.WriteElementEnd();
					}
				}
				writer.WriteArrayEnd();
			}
		}
	}
}
