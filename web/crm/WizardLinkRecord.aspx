<%@ Page Language="C#" Inherits="update.Web.Pages.WizardLinkRecord" %>
<!DOCTYPE html>
<html>
<head><title>Link record</title></head>
<body>
<form id="form" runat="server"></form>
</body>
</html>
