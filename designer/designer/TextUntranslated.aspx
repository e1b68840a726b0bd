<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.TextUntranslated" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<% WriteHtml(); %>
<form id="frm" name="frm" method="get" action="TextUntranslated.aspx">
<label>Language id <input name="langid" /></label>
<label>Name <input name="name" /></label>
<label>Offset <input name="offset" /></label>
<input type="submit" value="Open" />
</form>
</asp:Content>
