/*
 * Describes one option of a web configuration value, with its text ids and display text.
 */
namespace update.Configuration.Entities {
internal interface IWebConfigOption {
	string Value { get; }
	int TextGroupId { get; }
	int TextId { get; }
	string Text { get; }
}
}
