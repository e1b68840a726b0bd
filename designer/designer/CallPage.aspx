<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.CallPage" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script>var argumenttypes = [], argumentvalues = [], pages = [];
<% WriteScripts(); %></script>
<h2><%: Headline %></h2>
<form id="frm" name="frm" method="post" action="CallPage.aspx">
<input type="hidden" name="type" value="<%: CallType %>" />
<input type="hidden" name="callid" value="<%: CallIdParameter %>" />
<input type="hidden" name="refid" value="<%= RefId %>" />
<input type="hidden" name="callback" value="<%: CallBack %>" />
<input type="hidden" name="argumentnames" value="<%: ArgumentNames %>" />
<input type="hidden" name="callflags" value="<%= CallFlags %>" />
<label>Page <input name="pagename" /></label>
<label>Menu action <input name="menuaction" /></label>
<input type="submit" value="Save" />
</form>
</asp:Content>
