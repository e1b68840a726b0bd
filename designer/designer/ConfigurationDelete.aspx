<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.ConfigurationDelete" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<form id="frmDelete" name="frmDelete" method="post" action="ConfigurationDelete.aspx">
<% WriteHtml(); %>
</form>
</asp:Content>
