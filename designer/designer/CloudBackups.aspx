<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.CloudBackups" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<% if (GetServiceAvailability().Result) { %><script><% WriteScripts(); %></script><% } else { %><p>The cloud backup service is not available.</p><% } %>
</asp:Content>
