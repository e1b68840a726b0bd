<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.WizardStepCondition" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<form id="frm" name="frm" method="post" action="wizardstepcondition.aspx">
<input type="hidden" name="wizardstep" value="<%= WizardStepId %>" />
<input type="hidden" name="mode" value="<%: Mode %>" />
<input type="hidden" name="conditionid" value="<%= ConditionNr %>" />
<input type="hidden" name="args" value="<%: Args %>" />
<input type="hidden" name="argvalues" value="<%: ArgValues %>" />
<label>Node ids <input name="nodeids" /></label>
<label>Child nodes <input name="childnodes" /></label>
<% WriteHtml(); %>
<% WriteButtons(); %>
<input type="submit" value="Save" />
</form>
</asp:Content>
