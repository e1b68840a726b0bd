namespace update.Lib.Web.Json
{
    public interface IJsonReader
    {
        /// <summary>
        /// The current token; <see cref="JsonToken.None"/> before the first <see cref="Read"/> and at the end.
        /// </summary>
        JsonToken Token { get; }

        /// <summary>
        /// The value of the current token: the property name, string, int, long, double or bool.
        /// </summary>
        object Value { get; }

        bool EndOfJson { get; }

        /// <summary>
        /// Moves to the next token; false at the end of the JSON.
        /// </summary>
        bool Read();
    }

    /// <summary>
    /// Tokens of a JSON text as read by an <see cref="IJsonReader"/>. Names that mean one thing share one value.
    /// </summary>
    public enum JsonToken
    {
        None = 0,
        Undefined = 0,
        Eof = 0,
        ObjectStart,
        StartObject = ObjectStart,
        BeginJsonObject = ObjectStart,
        ObjectEnd,
        EndObject = ObjectEnd,
        EndJsonObject = ObjectEnd,
        ArrayStart,
        StartArray = ArrayStart,
        BeginJsonArray = ArrayStart,
        ArrayEnd,
        EndArray = ArrayEnd,
        EndJsonArray = ArrayEnd,
        PropertyName,
        Qualifier = PropertyName,
        Colon = PropertyName,
        String,
        Int,
        Integer = Int,
        Long,
        Double,
        Float = Double,
        Boolean,
        Null,
        Date
    }
}
