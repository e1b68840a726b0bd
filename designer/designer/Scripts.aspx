<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.Scripts" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
</asp:Content>
