<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.SearchAndList" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<% if (IsReadOnly) { %><p>read only</p><% } %>
<form id="frm" name="frm" method="post" action="SearchAndList.aspx">
<% WriteHtml(); %>
<input type="submit" value="Save" />
</form>
</asp:Content>
