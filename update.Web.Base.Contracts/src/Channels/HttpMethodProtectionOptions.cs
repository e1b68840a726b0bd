namespace update.Web.Base.Contracts.Channels
{
	public enum HttpMethodProtectionOptions
	{
		/// <summary>
		/// Default keeps the permissive legacy behaviour.
		/// </summary>
		Default,       // Post fields | QueryString the Default behavior non-breaking behavior
		HttpPostOnly,  // Post fields Only
		HttpAny,       // No protection (Querystring, JSON parameter, etc)
		Recommended = Default,
		Post = HttpPostOnly, POST = HttpPostOnly, PostOnly = HttpPostOnly, Required = HttpPostOnly,
		DisableGet = HttpPostOnly, NoGetRequest = HttpPostOnly, OnlyPostRequest = HttpPostOnly,
		GET = HttpAny, NotAllowed = HttpAny
	}
}
