<%@ Page Language="C#" Inherits="update.Web.Pages.ProcessAsk" %>
<!DOCTYPE html>
<html>
<head><title>Process ask</title></head>
<body>
<form id="form" runat="server"></form>
</body>
</html>
