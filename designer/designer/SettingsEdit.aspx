<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.SettingsEdit" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<form method="post" action="SettingsEdit.aspx">
<input type="hidden" name="new_settings_ids" value="new" />
<label>Name <input name="settings_new_n" /></label>
<label>Text <input name="settings_new_s" /></label>
<label>Number <input name="settings_new_i" /></label>
<input type="submit" value="Add" />
</form>
<form method="post" action="SettingsEdit.aspx">
<input type="hidden" name="delete_settings_ids" value="del" />
<label>Name <input name="settings_del_n" /></label>
<input type="submit" value="Delete" />
</form>
</asp:Content>
