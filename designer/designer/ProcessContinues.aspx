<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.ProcessContinues" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<input type="hidden" id="processContinueId" value="<%= ProcessContinueId %>" />
</asp:Content>
