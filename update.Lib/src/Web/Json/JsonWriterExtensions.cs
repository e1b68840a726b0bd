using System;

namespace update.Lib.Web.Json
{
    /// <summary>
    /// Contains <see cref="IJsonWriter"/> extension methods.
    /// </summary>
    public static class JsonWriterExtensions
    {
        /// <summary>
        /// Writes a JSON property to the output stream.
        /// </summary>
        /// <param name="writer">The writer object implementing <see cref="IJsonWriter"/> interface.</param>
        /// <param name="name">The name of the property.</param>
        /// <param name="value">The value of the property.</param>
        public static void WriteProperty(this IJsonWriter writer, string name, string value)
        {
            // The name is always written before the value, so the writer must be in a state where
            // a property name is valid.
            writer.WritePropertyName(name);
            writer.Write(value);
        }

        /// <summary>
        /// Writes a JSON property to the output stream.
        /// </summary>
        /// <param name="writer">The writer object implementing <see cref="IJsonWriter"/> interface.</param>
        /// <param name="name">The name of the property.</param>
        /// <param name="value">The value of the property.</param>
        public static void WriteProperty(this IJsonWriter writer, string name, double value)
        {
            // The double value is written through the writer's own formatting.
            writer.WritePropertyName(name);
            writer.Write(value);
        }

        /// <summary>
        /// Writes a JSON property to the output stream.
        /// </summary>
        /// <param name="writer">The writer object implementing <see cref="IJsonWriter"/> interface.</param>
        /// <param name="name">The name of the property.</param>
        /// <param name="value">The value of the property.</param>
        public static void WriteProperty(this IJsonWriter writer, string name, bool value)
        {
            // The boolean value is written through the writer's own formatting.
            writer.WritePropertyName(name);
            writer.Write(value);
        }

        /// <summary>
        /// Writes a JSON property to the output stream.
        /// </summary>
        /// <param name="writer">The writer object implementing <see cref="IJsonWriter"/> interface.</param>
        /// <param name="name">The name of the property.</param>
        /// <param name="value">The value of the property.</param>
        public static void WriteProperty(this IJsonWriter writer, string name, int value)
        {
            // The Int32 value is written through the writer's own formatting.
            writer.WritePropertyName(name);
            writer.Write(value);
        }

        /// <summary>
        /// Writes a JSON property to the output stream.
        /// </summary>
        /// <param name="writer">The writer object implementing <see cref="IJsonWriter"/> interface.</param>
        /// <param name="name">The name of the property.</param>
        /// <param name="value">The value of the property.</param>
        public static void WriteProperty(this IJsonWriter writer, string name, long value)
        {
            // The Int64 value is written through the writer's own formatting.
            writer.WritePropertyName(name);
            writer.Write(value);
        }

        /// <summary>
        /// Writes a JSON property to the output stream.
        /// </summary>
        /// <param name="writer">The writer object implementing <see cref="IJsonWriter"/> interface.</param>
        /// <param name="name">The name of the property.</param>
        /// <param name="value">The value of the property.</param>
        public static void WriteProperty(this IJsonWriter writer, string name, DateTime value)
        {
            // The DateTime value is written through the writer's own formatting.
            writer.WritePropertyName(name);
            writer.Write(value);
        }

        /// <summary>
        /// Writes a JSON property to the output stream if the value is not <c>null</c> or empty.
        /// </summary>
        /// <remarks>
        /// Property name will not be written to the output if the value is empty.
        /// </remarks>
        /// <param name="writer">The writer object implementing <see cref="IJsonWriter"/> interface.</param>
        /// <param name="name">The name of the property.</param>
        /// <param name="value">The value of the property. This value will not be written if it is empty or <c>null</c>.</param>
        public static void WritePropertyIfNotNullOrEmpty(this IJsonWriter writer, string name, string value)
        {
            // Both null and "" skip the whole property, name included. A property meant to appear
            // with an empty value must use WriteProperty instead.
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            writer.WritePropertyName(name);
            writer.Write(value);
        }
    }
}
