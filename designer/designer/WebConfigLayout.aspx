<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.WebConfigLayout" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScript(); %></script>
<form id="frm" name="frm" method="post" action="WebConfigLayout.aspx">
<input type="hidden" name="webconfiglayoutid" value="<%= WebConfigLayoutId %>" />
<input type="hidden" name="name" value="<%: Name %>" />
<label>Tab ids (separated by ;) <input name="tabids" /></label>
<input type="submit" value="Save" />
</form>
</asp:Content>
