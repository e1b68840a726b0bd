<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.ConfigurationCreate" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<% if (Saved) { %><p>Configuration <strong><%: Name %></strong> (id = <%= NewConfigId %>) was created. <a href="main.aspx?configid=<%= ConfigIdToSelect %>&amp;verticalid=<%= VerticalId %>">Open</a></p><% } %>
<% WriteConfigArray(); %>
<form method="get" action="ConfigurationCreate.aspx">
<input type="hidden" name="configid" value="<%= ConfigId %>" />
<label>Name <input name="name" /></label>
<label>Description <input name="description" /></label>
<label><input type="checkbox" name="selectOnSave" value="true" /> select the new configuration</label>
<input type="submit" value="Create" />
</form>
</asp:Content>
