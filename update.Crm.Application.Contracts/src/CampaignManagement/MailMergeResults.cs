/*
 * Carries mail merge output and related data: a label, merge data as text and as XML, template
 * file names, a caption, an upload file name, an authentication ticket and cookies.
 */
namespace update.Crm.Contracts.CampaignManagement
{
    public class MailMergeResults
    {
        public string Label { get; set; }
        public string MergeDataText { get; set; }
        public string MergeDataXml { get; set; }
        public string TemplateFileName { get; set; }
        public string TemplateDocumentFileName { get; set; }
        public string TableCaption { get; set; }
        public string UploadFileName { get; set; }
        public string AuthenticationTicket { get; set; }
        public string Cookies { get; set; }
    }
}
