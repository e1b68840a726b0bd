<%@ Page Language="C#" Inherits="update.Web.Pages.Main" %>
<!DOCTYPE html>
<html>
<head>
<crm:Head runat="server" IsRoot="true" Title="<%# ApplicationName %>" />
<script type="text/javascript"><%= HotkeysHeader %></script>
</head>
<body>
<form id="form" runat="server">
<h1><%: ApplicationName %></h1>
<div id="rightPane" data-form="<%: RightPaneFormName %>" data-phone="<%= IsPhoneEnabled ? "true" : "false" %>"></div>
</form>
</body>
</html>
