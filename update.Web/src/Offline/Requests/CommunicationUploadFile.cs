/*
 * Stores an uploaded communication file at the mapped input path itself; passing false skips the
 * "additionalFiles" subfolder.
 */
using System.Web;
using update.Lib.Contracts;

namespace update.Web.Offline.Requests
{
    [Export(Name = "OfflineRequest/CommunicationUploadFile", Scope = "$transient")]
    internal class CommunicationUploadFile : UploadFile
    {
        public CommunicationUploadFile(HttpContext context)
            : base(context)
        {
        }

        public override void Execute()
        {
            Execute(false);
        }
    }
}
