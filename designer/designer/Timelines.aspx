<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.Timelines" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
</asp:Content>
