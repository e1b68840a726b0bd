/*
 * Contracts for a stored format, split into contents, header, version and body. IFormatContents
 * bundles a record id, the format type, a header, a version and a body of type T. The contents and
 * the body can be written to and read from XML through IXmlSerializable, and both also accept a
 * raw XML string through ReadXml(string). The header and version are plain property sets without
 * any XML contract of their own.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;
using update.Lib.Contracts;
using update.Crm.Contracts.Catalogs;

namespace update.Crm.Contracts.Formats
{
    public interface IFormatBody : IXmlSerializable
    {
        void ReadXml(string xml);
    }

    public interface IXmlFormatBody : IFormatBody, IXmlSerializable
    {
        XmlNode XmlNode { get; }
    }

    /// <summary>
    /// T is covariant (out), so an IFormatContents&lt;IXmlFormatBody&gt; can be used where an
    /// IFormatContents&lt;IFormatBody&gt; is expected; T must be a class that implements
    /// IFormatBody.
    /// </summary>
    public interface IFormatContents<out T> : IXmlSerializable
        where T: class, IFormatBody
    {
        RecordId RecordId { get; set; }
        FormatType FormatType { get; }
        IFormatHeader Header { get; }
        IFormatVersion Version { get; }
        T Body { get; }
        void ReadXml(string xml);
    }

    public interface IFormatHeader
    {
        FormatType FormatType { get; set; }
        string Name { get; set; }
        bool QuickQuery { get; set; }
        bool UsedByMailMerge { get; set; }
        bool Private { get; set; }
        bool Local { get; set; }
        bool Lock { get; set; }
        string User { get; set; }
        DateTime LastWriteTime { get; set; }
        DateTime CreationTime { get; set; }
    }

    public interface IFormatVersion
    {
        VerticalType Vertical { get; set; }
        string InternalVersion { get; set; }
        LanguageCode Language { get; set; }
        string Customer { get; set; }
        string User { get; set; }
        string InternalFormatVersion { get; set; }
        string Root { get; set;}
    }
}
