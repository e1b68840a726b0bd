<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.Login" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<% if (Request.QueryString["expired"] != null) { %><p>The session has expired; please sign in again.</p><% } %>
<form method="post" action="../api/authentication/login">
<label>User <input name="UserName" /></label>
<label>Password <input name="Password" type="password" /></label>
<input type="submit" value="Sign in" />
</form>
</asp:Content>
