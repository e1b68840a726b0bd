<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.Text" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScript(); %></script>
<p>Meaning: <%: Meaning %></p>
<% WriteDefault(); %>
<% WriteGroup(); %>
<% WriteLanguages(); %>
<form id="frm" name="frm" method="get" action="Text.aspx">
<label>Text group <input name="textgroupid" /></label>
<label>Text id <input name="id" value="<%= TextId %>" /></label>
<label>Text nr <input name="nr" /></label>
<label><input type="checkbox" name="TakeOwnerShip" value="1" /> take ownership</label>
<label><input type="checkbox" name="noHeader" value="true" /> no header</label>
<input type="submit" value="Open" />
</form>
</asp:Content>
