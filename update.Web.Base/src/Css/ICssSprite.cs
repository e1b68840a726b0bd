/*
 * Contract exposing a sprite's name and its image, CSS and mix-in file names.
 */
namespace update.Web.Base.Css
{
	public interface ICssSprite
	{
		string Name { get; }
		string ImageFileName { get; }
		string CssFileName { get; }
		string CssMixInsFileName { get; }
		string LessMixInsFileName { get; }
	}
}
