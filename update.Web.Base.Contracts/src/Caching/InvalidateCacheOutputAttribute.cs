/*
 * Marks a method with the channel methods whose cached output it invalidates; the attribute may
 * repeat and is inherited by overriding methods.
 */
using System;

namespace update.Web.Base.Contracts.Caching
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited=true)]
	public sealed class InvalidateCacheOutputAttribute : Attribute, IInvalidateCacheOutputMetadata
	{
		/// <summary>
		/// Parameterless form for setting MethodName and ChannelType as named arguments.
		/// </summary>
		public InvalidateCacheOutputAttribute()
		{
		}

		public InvalidateCacheOutputAttribute(string methodName, Type channelType)
		{
			MethodName = methodName;
			ChannelType = channelType;
		}

		#region IInvalidateCacheOutputMetadata Members

		public string MethodName { get; set; }
		public Type ChannelType { get; set; }

		#endregion
	}
}
