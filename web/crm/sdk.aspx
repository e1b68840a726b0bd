<%@ Page Language="C#" Inherits="update.Web.Pages.AnonymousPage" %>
<!DOCTYPE html>
<html>
<head>
<crm:SdkHead runat="server" Title='<%# RouteData.Values["sample"] %>' />
</head>
<body>
<form id="form" runat="server">
<h1><%: RouteData.Values["sample"] %></h1>
</form>
</body>
</html>
