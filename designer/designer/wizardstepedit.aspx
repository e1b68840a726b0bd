<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.WizardStepEdit" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<form id="frm" name="frm" method="post" action="wizardstepedit.aspx">
<% WriteHtml(); %>
<% WriteButtons(); %>
<input type="submit" value="Save" />
</form>
</asp:Content>
