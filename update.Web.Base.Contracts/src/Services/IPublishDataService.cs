using System.Diagnostics.CodeAnalysis;

namespace update.Web.Base.Contracts.Services
{
	/// <summary>
	/// Publishes temporary data accessible by datasources.
	/// Just like a call context.
	/// </summary>
	public interface IPublishDataService
	{
		/// <summary>
		/// Publishing a name again replaces the earlier value.
		/// </summary>
		void Publish(string valueName, object value);

        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate", Justification = "The generic overloads are introduced using extension methods.")]
		bool TryRead(string valueName, out object value);
	}
}
