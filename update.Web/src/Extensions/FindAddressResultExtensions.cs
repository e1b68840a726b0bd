/*
 * Writes an address search result as a result element: the searched field ids as an integer array,
 * then one address element per match. Each address carries its score and two arrays of field id
 * and value pairs, one for the bad fields and one for all fields.
 */
using System;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Web.Extensions
{
	static class FindAddressResultExtensions
	{
		public static void Feed(this FindAddressResult result, IChannelWriter writer)
		{
			writer.WriteElementStart("result");

			// WriteArray is given a plain int array, so the field id collection is copied into one
			// that is sized by its Count.
			var fieldIds = new Int32[result.FieldIds.Count];
			result.FieldIds.CopyTo(fieldIds, 0);
			writer.WriteArray("fieldIds", fieldIds);

			writer.WriteArrayStart("addresses");
			foreach (var address in result.Addresses)
				address.Feed(writer);
			writer.WriteArrayEnd();

			writer.WriteElementEnd();
		}

		public static void Feed(this FindAddressResponseItem address, IChannelWriter writer)
		{
			writer.WriteElementStart("address");
			writer.Write("score", address.Score);
			writer.WriteArrayStart("badFields");
			// BadFields and Fields are iterated without a null check, so both must be set, though
			// either may be empty.
			foreach (var fav in address.BadFields)
			{
				writer.WriteElementStart("badField");
				writer.Write("fieldId", fav.FieldId);
				writer.Write("value", fav.Value);
				writer.WriteElementEnd();
			}
			writer.WriteArrayEnd();
			writer.WriteArrayStart("fields");
			foreach (var fav in address.Fields)
			{
				writer.WriteElementStart("field");
				writer.Write("fieldId", fav.FieldId);
				writer.Write("value", fav.Value);
				writer.WriteElementEnd();
			}
			writer.WriteArrayEnd();
			writer.WriteElementEnd();
		}
	}
}
