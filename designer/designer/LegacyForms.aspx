<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.LegacyForms" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<form id="frm" name="frm" method="post" action="LegacyForms.aspx">
<input type="hidden" name="id" value="<%= MaskId %>" />
<% WriteHtml(); %>
<input type="submit" value="Save" />
</form>
</asp:Content>
