<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.FieldGroup" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<p><%: GroupName %> (<%= GroupId %>)</p>
</asp:Content>
