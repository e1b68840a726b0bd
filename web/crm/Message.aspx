<%@ Page Language="C#" Inherits="update.Web.Pages.Message" %>
<!DOCTYPE html>
<html>
<head><title>Message</title></head>
<body>
<form id="form" runat="server">
<img src="<%= ResolveImageUrl(Image + ".png") %>" alt="<%= Image %>" />
<% if (Style == MessageStyle.Table) { %>
<table><% foreach (var item in Items) { %><tr class="<%= item.Type %>"><td><%: item.Text %></td></tr><% } %></table>
<% } else if (Style == MessageStyle.BulletList) { %>
<ul><% foreach (var item in Items) { %><li class="<%= item.Type %>"><%: item.Text %></li><% } %></ul>
<% } else if (Style == MessageStyle.NumberedList) { %>
<ol><% foreach (var item in Items) { %><li class="<%= item.Type %>"><%: item.Text %></li><% } %></ol>
<% } else { foreach (var item in Items) { %><p class="<%= item.Type %>"><%: item.Text %></p><% } } %>
</form>
</body>
</html>
