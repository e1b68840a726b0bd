<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.Queries" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScript(); %></script>
<form id="frm" name="frm" method="get" action="Queries.aspx">
<label>Query mode <input name="querymode" /></label>
<label>Mode <input name="mode" /></label>
<label>Id <input name="id" /></label>
<label>Name <input name="name" /></label>
<label>Copy from id <input name="copyFromId" /></label>
<label>Info area <input name="InfoArea" /></label>
<input type="submit" value="Open" />
</form>
</asp:Content>
