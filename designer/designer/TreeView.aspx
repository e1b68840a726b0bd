<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.TreeView" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScript(); %></script>
</asp:Content>
