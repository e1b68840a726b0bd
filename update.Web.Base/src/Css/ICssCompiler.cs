/*
 * Contract taking CSS text and returning a string, with a settable base directory.
 */
namespace update.Web.Base.Css
{
	public interface ICssCompiler
	{
		string BaseDirectory { get; set; }
		string Execute(string css);
	}
}
