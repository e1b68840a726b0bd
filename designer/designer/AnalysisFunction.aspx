<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.AnalysisFunction" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<form id="frm" name="frm" method="post" action="AnalysisFunction.aspx">
<input type="hidden" name="id" value="<%= FunctionId %>" />
<% WritePage(); %>
<input type="submit" value="Save" />
</form>
</asp:Content>
