<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.TextGroupProperties" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<form id="frm" name="frm" method="post" action="TextGroupProperties.aspx">
<% WriteHtml(); %>
<input type="submit" value="Save" />
</form>
</asp:Content>
