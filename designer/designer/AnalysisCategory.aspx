<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.AnalysisCategory" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteJScriptConfiguration(); %></script>
<form id="frm" name="frm" method="post" action="AnalysisCategory.aspx">
<input type="hidden" name="id" value="<%= StatId %>" />
<label>Label <input name="Label" /></label>
<label>Other label <input name="OtherLabel" /></label>
<label>Data type <input name="dataType" /></label>
<label>Info area id <input name="selInfoArea" /></label>
<label>Field id <input name="selFields" /></label>
<label>Values <input name="AddInfo" /></label>
<input type="submit" value="Save" />
</form>
</asp:Content>
