<%@ Page Language="C#" Inherits="update.Server.Web.Pages.BasePage" %>
<!DOCTYPE html>
<html>
<head>
<server:Head runat="server" IsRoot="true" />
<title>Server</title>
</head>
<body>
</body>
</html>
