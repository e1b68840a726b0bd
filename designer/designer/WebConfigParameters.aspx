<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.WebConfigParameters" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<form id="frm" name="frm" method="post" action="WebConfigParameters.aspx">
<% WriteHtml(); %>
<input type="submit" value="Save" />
</form>
<p><%: LayoutName %>: <%= ParameterCount %> parameters</p>
<script>var catComboInit = "<%: CatComboInitString %>";</script>
</asp:Content>
