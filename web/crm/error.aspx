<%@ Page Language="C#" Inherits="update.Web.Pages.Error" %>
<!DOCTYPE html>
<html>
<head><title>Error</title></head>
<body>
<form id="form" runat="server">
<h1><asp:Label ID="_errorCode" runat="server" /></h1>
<p><asp:Label ID="_errorMessage" runat="server" /></p>
<%= ExceptionHtml %>
</form>
</body>
</html>
