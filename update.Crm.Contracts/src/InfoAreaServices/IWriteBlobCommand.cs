/*
 * Blob write command for RecordId; its input comes from either a Stream or an XmlReader.
 */
using System.IO;
using System.Xml;
using update.Lib.Contracts;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IWriteBlobCommand : IInfoAreaCommand
    {
        RecordId RecordId { get; set; }
        Stream InputStream { get; set; }
        XmlReader InputReader { get; set; }
    }
}
