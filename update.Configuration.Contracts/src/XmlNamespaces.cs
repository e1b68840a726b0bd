/*
 * XML namespace strings for data contracts, operation contracts and client documents; declared
 * const, so they can serve as attribute arguments.
 */
namespace update.Configuration.Contracts
{
	public static class XmlNamespaces
	{
		public const string DataContracts = "http://schema.vendor.example/configuration/services";
		public const string OperationContracts = "http://schema.vendor.example/configuration/services/operations";
		public const string Client = "http://schema.vendor.example/configuration/client";
	}
}
