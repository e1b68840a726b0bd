using System.Security;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Reporting;
using update.Lib.Xml;

namespace update.Lib.Extensions
{
	/// <summary>
	/// Extension methods that read typed parameters from an ITransformationRequest.
	/// </summary>
	public static class TransformationRequestExtensions
	{
		/// <summary>
		/// Deserializes the DOM fragment stored in the transformation request context by a preceeding executed filter (see <see cref="ITransformationRequest.ParametersElement"/>) and returns the result.
		/// </summary>
		/// <typeparam name="T">The type of the deserialized object to build and return.</typeparam>
		/// <param name="request">This transformation request.</param>
		/// <returns>The deserialized object.</returns>
		[CanBeNull]
		public static T GetParameters<T>(this ITransformationRequest request) where T : class
		{
			// When no parameters element was stored, this returns null without attempting to
			// deserialize.
			if (request.ParametersElement == null)
				return null;
			return XmlSerializerTools.DeserializeFromElement<T>(request.ParametersElement);
		}
	}
}
