<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.Expand" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script>var alltables = [], alternatives = [], deftables = [], expanddefs = [], fields = [], parenttables = [];
<% WriteScripts(); %></script>
<form id="frm" name="frm" method="post" action="Expand.aspx">
<% if (IsReadOnly) { %><p>read only</p><% } %>
<label>Name <input name="expandname" /></label>
<% WriteHtml(); %>
<input type="submit" value="Save" />
</form>
</asp:Content>
