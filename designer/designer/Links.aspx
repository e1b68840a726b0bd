<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.Links" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScript(); %></script>
<form id="frm" name="frm" method="get" action="Links.aspx">
<label>Info area id <input name="tableid" /></label>
<label>Mode <input name="mode" value="<%: Mode %>" /></label>
<label>Related info area id <input name="relatedtableid" /></label>
<label>Link id <input name="linkid" /></label>
<label>Text group <input name="textgroupid" /></label>
<label>Text id <input name="textid" /></label>
<input type="submit" value="Open" />
</form>
</asp:Content>
