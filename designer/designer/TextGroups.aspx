<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.TextGroups" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<form id="frm" name="frm" method="get" action="TextGroups.aspx">
<label>Language id <input name="lang" /></label>
<label>Name <input name="name" /></label>
<input type="submit" value="Open" />
</form>
</asp:Content>
