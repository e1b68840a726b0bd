<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.TextGroup" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<% if (IsMissing) { %><p>The text group is missing.</p><% } %>
<% WriteHtml(); %>
<% WriteTable(); %>
<form id="frm" name="frm" method="get" action="TextGroup.aspx">
<label>Text group id <input name="id" /></label>
<label>Text group <input name="name" /></label>
<label>Mode <input name="mode" /></label>
<input type="submit" value="Open" />
</form>
</asp:Content>
