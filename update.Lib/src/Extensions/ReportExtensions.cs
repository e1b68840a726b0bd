using System.Xml;
using update.Lib.Contracts.Reporting;
using update.Lib.Contracts.Services;
using update.Lib.Xml;

namespace update.Lib.Extensions
{
	/// <summary>
	/// A set of convenience extension methods for <see cref="IReport"/> instances.
	/// </summary>
	public static class ReportExtensions
	{
		/// <summary>
		/// Creates an <see cref="IReportTransformation"/> that can process this report in the context of a transaction
		/// it can create using the transaction builder service specified by <paramref name="serviceId"/>.
		/// </summary>
		/// <param name="report">This report.</param>
		/// <param name="serviceId">The transaction builder service identifier.</param>
		/// <returns>The transformation.</returns>
		public static IReportTransformation CreateTransformation(this IReport report, ServiceId serviceId)
		{
			// The cast gives the null argument a type. It then binds to an overload taking an
			// XmlElement rather than to the object overload below, which would serialize it.
			return report.CreateTransformation(serviceId, (XmlElement) null);
		}

		/// <summary>
		/// Creates an <see cref="IReportTransformation"/> that can process this report in the context of a transaction
		/// it can create using the transaction builder service specified by <paramref name="serviceId"/> which will be
		/// configured using the state of the given <paramref name="parameters"/> object which will be serialized into a
		/// DOM fragment flowing through the <see cref="ITransformationRequest.ParametersElement"/>.
		/// </summary>
		/// <param name="report">This report.</param>
		/// <param name="serviceId">The transaction builder service identifier.</param>
		/// <param name="parameters">The transaction builder parameters.</param>
		/// <returns>The transformation.</returns>
		public static IReportTransformation CreateTransformation(this IReport report, ServiceId serviceId, object parameters)
		{
			// The parameters are serialized once, at this point. Later changes to the object do
			// not reach the transformation.
			return report.CreateTransformation(serviceId, XmlSerializerTools.SerializeToElement(parameters));
		}

		/// <summary>
		/// Creates an instance of <see cref="IReportArgument"/> using the given default value and specifying the report argument type.
		/// </summary>
		/// <param name="report">This report.</param>
		/// <param name="name">The argument name.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>The report argument instance.</returns>
		public static IReportArgument AddArgument(this IReport report, string name, object defaultValue = null)
		{
			// The argument is created by the report itself and then registered under the same name
			// it was created with.
			var arg = report.CreateArgument(name, defaultValue);
			report.Arguments.Add(name, arg);
			return arg;
		}
	}
}
