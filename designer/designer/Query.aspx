<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.Query" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<form id="frm" name="frm" method="post" action="Query.aspx">
<input type="hidden" name="id" />
<label>Query (JSON) <textarea name="entity"></textarea></label>
<label>Reason for change (JSON) <input name="unitHistoryInfo" /></label>
<input type="submit" value="Save" />
</form>
</asp:Content>
