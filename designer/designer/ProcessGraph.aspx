<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.ProcessGraph" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">

</asp:Content>
