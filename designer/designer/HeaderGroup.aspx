<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.HeaderGroup" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<p><%: GroupName %> (<%= GroupId %>)</p>
</asp:Content>
