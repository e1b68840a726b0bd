<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.Logins" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<form method="post" action="Logins.aspx">
<input type="hidden" name="new_login_ids" value="new" />
<label>User <input name="login_new_name" /></label>
<label>Password <input name="login_new_password" type="password" /></label>
<label>Configuration <input name="login_new_config" value="-1" /></label>
<label>Vertical <input name="login_new_vertical" value="-1" /></label>
<label>Mode <select name="login_new_mode"><option value="Current">this configuration</option><option value="Children">children only</option><option value="CurrentWithChildren">with children</option></select></label>
<label>Group <select name="login_new_ug"><option value="customer">Customer</option><option value="simple">User</option><option value="full" selected="selected">Power User</option><option value="SU">Administrator</option></select></label>
<input type="submit" value="Add" />
</form>
<form method="post" action="Logins.aspx">
<label>Delete the logins with the ids (separated by ;) <input name="delete_login_ids" /></label>
<input type="submit" value="Delete" />
</form>
</asp:Content>
