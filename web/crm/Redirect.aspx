<%@ Page Language="C#" Inherits="update.Web.Pages.Redirect" %>
<!DOCTYPE html>
<html>
<head><title>Redirect</title></head>
<body>
<form id="form" runat="server">
<p class="<%= WarnOnNavigate ? "warning" : "info" %>"><%= NavigationMessage %></p>
<a href="<%: CombinedUrl %>"><%: CombinedUrl %></a>
</form>
</body>
</html>
