<%@ Page Language="C#" Inherits="update.Web.Pages.EmailTo" %>
<!DOCTYPE html>
<html>
<head><title>E-mail</title></head>
<body>
<form id="form" runat="server"></form>
</body>
</html>
