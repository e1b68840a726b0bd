using System;
using System.Collections.Generic;

namespace update.Lib.Web.Json.Serialization
{
    /// <summary>
    /// Writes values of one type as JSON.
    /// </summary>
    public interface IJsonTypeSerializer
    {
        void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value);
    }

    /// <summary>
    /// Reads values of one type from JSON.
    /// </summary>
    public interface IJsonTypeDeserializer
    {
        object ReadJson(IJsonDeserializationContext context, IJsonReader reader, Type type);
    }

    public interface IJsonSerializationContext
    {
        bool CamelCasePropertiesNames { get; }

        Type DeclaredType { get; }

        void Serialize(object instance, Type declaredType);
    }

    public interface IJsonDeserializationContext
    {
        object Deserialize(IJsonReader reader, Type type);
    }

    public interface IJsonSerializer
    {
        void Serialize(IJsonWriter writer, object value, Type declaredType);
    }

    public interface IJsonDeserializer
    {
        object Deserialize(IJsonReader reader, Type type);
    }

    /// <summary>
    /// A type that writes itself as JSON.
    /// </summary>
    public interface IJsonSerializable
    {
        void WriteJson(IJsonWriter writer);
    }

    /// <summary>
    /// A type that reads itself from JSON.
    /// </summary>
    public interface IJsonDeserializable
    {
        void ReadJson(IJsonReader reader);
    }

    /// <summary>
    /// Describes how instances of a type are created and which properties they have.
    /// </summary>
    public interface ITypeSurrogate
    {
        IEnumerable<IPropertySurrogate> Properties { get; }

        object CreateInstance();

        object FinalizeInstance(object instance);

        IPropertySurrogate FindProperty(object name);
    }

    public interface IPropertySurrogate
    {
        string Name { get; }

        Type Type { get; }

        bool HasSetter { get; }

        void SetValue(ref object instance, object value);

        /// <summary>
        /// Gets the value; false when it is the default value and is not to be written.
        /// </summary>
        bool TryGetValue(object instance, out object value);
    }

    /// <summary>
    /// Maps the JSON "__type" name to one of the known derived types, and back.
    /// </summary>
    public interface ITypeSelector
    {
        bool CanSelectType { get; }

        Type SelectType(string typeName);

        string SelectTypeName(Type type);
    }

    /// <summary>
    /// Returns the function that creates instances of <paramref name="type"/>.
    /// </summary>
    public delegate Func<object> JsonInstanceCreatorFactory(Type type);
}
