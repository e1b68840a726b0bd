<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.OfflineDataSets" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<% WriteBody(); %>
</asp:Content>
