<%@ Page Language="C#" Inherits="update.Web.Pages.WizardGetParentRecord" %>
<!DOCTYPE html>
<html>
<head><title>Parent record</title></head>
<body>
<form id="form" runat="server">
<input type="hidden" id="ParentRecordUid" value="<%: ParentRecordUid %>" />
</form>
</body>
</html>
