/*
 * Holds the state for one command-line option while it is handled: the option set it belongs to,
 * the option with its name and index, and a value collection bound to this context.
 */
namespace update.Lib {
	public class CommandLineOptionContext {
		private readonly CommandLineOptionValueCollection _values;
		private readonly CommandLineOptions _set;

		public CommandLineOptionContext(CommandLineOptions set) {
			_set = set;
			// The collection is given this context when it is built, and the same instance is kept
			// for the context's whole lifetime.
			_values = new CommandLineOptionValueCollection(this);
		}

		public CommandLineOption Option { get; set; }
		public string OptionName { get; set; }
		public int OptionIndex { get; set; }
		public CommandLineOptions CommandLineOptions {
			get {
				return _set;
			}
		}

		public CommandLineOptionValueCollection OptionValues {
			get {
				return _values;
			}
		}
	}
}
