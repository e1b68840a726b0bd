<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.ApplicationTextUsages" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">

</asp:Content>
