<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.TextCreate" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<% if (BooleanPost) { %><p>Text <%= TextId %> was added to <%: GroupName %>.</p><% } %>
<form id="frm" name="frm" method="post" action="TextCreate.aspx">
<input type="hidden" name="textgroupid" value="<%= TextGroupId %>" />
<input type="hidden" name="groupname" value="<%: GroupName %>" />
<input type="hidden" name="nr" value="<%= Nr %>" />
<label>Text <textarea name="text"></textarea></label>
<label>Meaning <input name="meaning" /></label>
<label><input type="checkbox" name="isSealed" value="0" /> sealed</label>
<input type="submit" value="Save" />
</form>
</asp:Content>
