<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.ProcessAsks" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<input type="hidden" id="mode" value="<%: Mode %>" /><input type="hidden" id="id" value="<%= WizardAskId %>" />
</asp:Content>
