<%@ Page Language="C#" Inherits="update.Web.Pages.ProcessContinue" %>
<!DOCTYPE html>
<html>
<head><title>Process continue</title></head>
<body>
<form id="form" runat="server"></form>
</body>
</html>
