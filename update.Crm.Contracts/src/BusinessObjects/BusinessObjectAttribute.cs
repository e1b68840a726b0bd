/*
 * Marks a class with an info area ID and an optional vertical; one class may carry several of
 * these attributes.
 */
using System;
using update.Lib.Contracts;

namespace update.Crm.Contracts.BusinessObjects
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
	public sealed class BusinessObjectAttribute : Attribute
	{
		public BusinessObjectAttribute(string infoAreaId)
		{
			// Null is rejected so InfoAreaId is always set, but an empty string still passes.
			if (infoAreaId == null)
				throw new ArgumentNullException("infoAreaId");

			InfoAreaId = infoAreaId;
		}

		public VerticalType Vertical { get; set; }

		public string InfoAreaId { get; private set; }
	}
}
