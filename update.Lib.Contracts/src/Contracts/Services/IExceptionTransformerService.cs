using System;

namespace update.Lib.Contracts.Services
{
	/// <summary>
	/// Turns exceptions of a lower layer (such as the CRM core) into the business exceptions of the layers above.
	/// </summary>
	public interface IExceptionTransformerService
	{
		/// <summary>
		/// Returns the business exception for an exception that a rule fits, and any other exception unchanged.
		/// </summary>
		Exception TransformException(IServiceLocator services, Exception toTransform, string message, object context);
	}
}
