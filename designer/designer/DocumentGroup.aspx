<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.DocumentGroup" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<p><%: TableLabel %></p>
<form id="frm" name="frm" method="post" action="DocumentGroup.aspx">
<input type="hidden" name="docgroupid" value="<%= DocGroupId %>" />
<label>Description <input name="description" value="<%: Description %>" /></label>
<label>Add field id <input name="fieldselect" value="0" /></label>
<input type="hidden" name="formatinfo" value="" />
<input type="submit" value="Save" />
</form>
</asp:Content>
