namespace update.Lib.Web.Json
{
    using System;

    public interface IJsonWriter
    {
        void WriteObjectStart();

        void WriteObjectEnd();

        void WriteArrayStart();

        void WriteArrayEnd();

        void WritePropertyName(string name);

        void Write(double value);

        void Write(bool value);

        void Write(int value);

        void Write(long value);

        void Write(string value);

        void Write(DateTime value);

        void WriteNull();

        void WriteRaw(string json);
    }

    /// <summary>
    /// How a <see cref="JsonWriter"/> writes dates: as a JavaScript <c>new Date(...)</c> or as an ISO 8601 string.
    /// </summary>
    public enum JsonDateTimeSerializationKind
    {
        None = 0,
        Js = 0,
        Iso8601 = 1,
        Iso08601 = 1,
        AsIso8601 = 1
    }
}
