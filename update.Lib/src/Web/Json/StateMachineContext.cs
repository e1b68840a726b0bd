/*
 * A mutable holder of public auto-properties with no logic of its own.
 */
namespace update.Lib.Web.Json {
    class StateMachineContext {
        public JsonLexer L { get; set; }
        public int NextState { get; set; }
        public LexerToken Return { get; set; }
        public int StateStack { get; set; }
    }
}
