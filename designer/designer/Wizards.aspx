<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.Wizards" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<form id="frmWizRoot" name="frmWizRoot" method="post" action="Wizards.aspx">
<input type="hidden" name="startProcess" value="<%= StartProcess %>" /><input type="hidden" name="startStep" value="<%= StartStep %>" />
<% WriteHtml(); %>
</form>
</asp:Content>
