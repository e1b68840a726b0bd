<%@ Page Language="C#" Inherits="update.Web.Pages.BaseAdminPage" %>
<!DOCTYPE html>
<html>
<head><title>Administration</title></head>
<body>
<form id="form" runat="server"></form>
</body>
</html>
