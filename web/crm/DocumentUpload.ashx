<%@ WebHandler Language="C#" Class="update.Web.Pages.DocumentUploadHandler" %>
namespace update.Web.Pages
{
	/// <summary>update.Web's abstract DocumentUpload page served as this handler, with the session it reads.</summary>
	public class DocumentUploadHandler : DocumentUpload, System.Web.SessionState.IRequiresSessionState
	{
	}
}
