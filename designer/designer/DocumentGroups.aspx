<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.DocumentGroups" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<form id="frm" name="frm" method="get" action="DocumentGroups.aspx">
<input type="hidden" name="modus" value="new" />
<% WriteHtml(); %>
<input type="submit" value="Open" />
</form>
</asp:Content>
