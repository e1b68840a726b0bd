<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.LanguagesLogin" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<% WriteHtml(); %>
</asp:Content>
