using System;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Turns exceptions of the CRM core into the business exceptions of the CRM layers.
	/// </summary>
	public interface IExceptionTransformerService
	{
		/// <summary>
		/// Returns the business exception for a core exception, and any other exception unchanged.
		/// </summary>
		Exception TransformException(IServiceLocator services, Exception toTransform, string message, object context);
	}
}
