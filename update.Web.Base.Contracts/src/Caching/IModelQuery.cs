namespace update.Web.Base.Contracts.Caching
{
	/// <summary>
	/// Well-known interface representing a query of type <see cref="IModelQuery{TModel,TResult}"/>.
	/// The interface exposes a single extension method the result via the Execute method.
	/// </summary>
	/// <typeparam name="TModel">The type of the query model to answer.</typeparam>
	/// <typeparam name="TResult">The type of the results emitted by the query.</typeparam>
	public interface IModelQuery<in TModel, out TResult>
	{
		/// <summary>
		/// Maps a model to a result; ShortTime maps a request time to cache times.
		/// </summary>
		TResult Execute(TModel model);
	}
}
