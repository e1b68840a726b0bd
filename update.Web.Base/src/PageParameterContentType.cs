/*
 * Lists page parameter content types, with None as the default zero value.
 */
namespace update.Web.Base
{
	public enum PageParameterContentType
	{
		None,
		Xml,
		Json
	}
}
