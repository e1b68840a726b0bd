using System;

namespace update.Web.Base.Contracts.Channels
{
	/// <summary>
	/// Marks a class for registration by the ServiceContainer.
	/// To be used in conjunction with the InfAttributeService.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class ChannelAttribute : Attribute
	{
		public string ServiceUri
		{
			get
			{
				// Null when no name is set, so an unnamed attribute maps to no URI; name "Foo"
				// maps to "Channel/Foo".
				return string.IsNullOrEmpty(Name) ? null : "Channel/" + Name;
			}
		}

		public string Name { get; set; }

		/// <summary>
		/// Declares which request forms a channel accepts; see HttpMethodProtectionOptions.
		/// </summary>
		public HttpMethodProtectionOptions HttpMethodProtection { get; set; }

		public ChannelAttribute() { }

		public ChannelAttribute(string name)
		{
			Name = name;
		}
	}
}
