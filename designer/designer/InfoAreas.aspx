<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.InfoAreas" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<form id="frm" name="frm" method="get" action="InfoAreas.aspx">
<label>Info area id <input name="tableId" /></label>
<input type="submit" value="Open" />
</form>
</asp:Content>
