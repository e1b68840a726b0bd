<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.QuickSearches" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<form id="frm" name="frm" method="post" action="QuickSearches.aspx">
<input type="hidden" name="quicksearchid" value="<%= QuickSearchId %>" />
<label>Mode <input name="mode" /></label>
<label>Entries <input name="quicksearchcount" value="0" /></label>
<label>Entry 0 <input name="quicksearch0" /></label>
<label>Menu 0 <input name="menu_0" /></label>
<input type="submit" value="Save" />
</form>
</asp:Content>
