<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.WebConfigParameter" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScript(); %></script>
<form id="frm" name="frm" method="post" action="WebConfigParameter.aspx">
<input type="hidden" name="mode" value="<%: Mode %>" />
<input type="hidden" name="name" value="<%: Name %>" />
<input type="hidden" name="webconfigid" value="<%= WebConfigId %>" />
<label>Text <input name="paramtext" /></label>
<label>Options from <input name="optionsfrom" /></label>
<label>Length <input name="fieldlen" /></label>
<label>Info area id <input name="tableid" /></label>
<label>Field id <input name="fieldid" /></label>
<label>Process id <input name="processid" /></label>
<label>Option ids <input name="optionids" /></label>
<% WriteButtons(); %>
<input type="submit" value="Save" />
</form>
</asp:Content>
