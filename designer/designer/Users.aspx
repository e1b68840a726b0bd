<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.Users" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScript(); %></script>
<% WriteHtml(); %>
<% if (Mode == "Edit.User" || Mode == "Edit.Config") { %>
<form method="post" action="Users.aspx">
<input type="hidden" name="mode" value="<%: Mode %>" />
<input type="hidden" name="id" value="<%= CurrentId %>" />
<label>Configuration <input name="saveconfig" /></label>
<% if (Mode == "Edit.Config") { %>
<label>Name <input name="name" /></label>
<label>Description <input name="txtDesc" /></label>
<label>Offline configuration <input name="OfflineConfigName" /></label>
<label>Role <input name="roleid" value="-1" /></label>
<% } else { %>
<label><input type="checkbox" name="autocreate" value="1" /> create a configuration on change</label>
<label><input type="checkbox" name="dynamic" value="1" /> dynamic parent</label>
<% } %>
<input type="submit" value="Save" />
</form>
<% } else { %>
<form method="get" action="Users.aspx">
<input type="hidden" name="mode" value="New.User" />
<label>User <input name="name" /></label>
<label>Configuration <input name="config" /></label>
<label>Application <input name="saveapplication" /></label>
<label><input type="checkbox" name="autocreate" value="1" /> create a configuration on change</label>
<label><input type="checkbox" name="dynamicparent" value="1" /> dynamic parent</label>
<input type="submit" value="Add" />
</form>
<% } %>
</asp:Content>
