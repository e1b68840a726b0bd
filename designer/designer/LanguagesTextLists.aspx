<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.LanguagesTextLists" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<table>
<% WriteHtml(); %>
</table>
</asp:Content>
