<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.FieldLabels" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScript(); %></script>
<form id="frm" name="frm" method="post" action="FieldLabels.aspx">
<input type="hidden" name="tableid" value="<%= TableId %>" />
<label>Field ids (separated by ;) <input name="alltexts" /></label>
<p>For the field id X: text_X holds the labels.</p>
<input type="submit" value="Save" />
</form>
</asp:Content>
