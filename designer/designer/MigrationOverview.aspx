<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.MigrationOverview" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">

</asp:Content>
