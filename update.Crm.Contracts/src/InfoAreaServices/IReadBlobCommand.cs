/*
 * Blob read command: set RecordId and either a Stream or an XmlWriter as output, then Execute
 * returns a BlobInfo. BlobInfo is also a read-only property.
 */
using System.IO;
using System.Xml;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IReadBlobCommand : IInfoAreaCommand
    {
        RecordId RecordId { get; set; }
        BlobInfo BlobInfo { get; }
        Stream OutputStream { get; set; }
        XmlWriter OutputWriter { get; set; }

        BlobInfo Execute(); 
    }
}
