<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.WizardStep" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>CRM.designer <%: PageTitle %></title></head>
<body>
<h1><%: PageTitle %></h1>
<div id="errorPanel" runat="server"><div runat="server"></div></div>
<div id="deletedPanel" runat="server" visible="false"><p>The wizard step was deleted.</p></div>
<div id="wizardStepPanel" runat="server" visible="false">
<script><% WriteScripts(); %></script>
<% if (Write) { %><p>This configuration holds the step; it can be edited.</p><% } %>
<% WriteHeaderHtml(); %>
<% WriteDisplayTextHtml(); %>
<% WriteInputArgumentsHtml(); %>
<% WriteOutputArgumentsHtml(); %>
<% WriteSubStepHtml(); %>
<% WriteConditionalPageCallsHtml(); %>
<% WriteDefaultPageCallHtml(); %>
<% WriteEventsHtml(); %>
</div>
</body>
</html>
