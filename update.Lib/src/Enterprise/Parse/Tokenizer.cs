namespace update.Lib.Enterprise.Parse
{
	/// <summary>
	/// The tokenizer that the enterprise edition's parsers derive from.
	/// </summary>
	public class Tokenizer : update.Lib.Parse.Tokenizer
	{
	}
}
