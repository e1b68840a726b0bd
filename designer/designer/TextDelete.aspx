<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.TextDelete" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScript(); %></script>
<h2><%: DisplayTitle %></h2>
<p><%: TextGroupName %> <%: LanguageName %> <%: Description %></p>
<% PrintBody(); %>
<form id="frm" name="frm" method="get" action="TextDelete.aspx">
<label>Text group <input name="textgroupId" value="<%= TextGroupId %>" /></label>
<label>Group name <input name="name" /></label>
<label>Text id <input name="textid" /></label>
<label>Text nr <input name="nr" /></label>
<label>Language <input name="langid" /></label>
<label>Mode <input name="mode" value="<%: Mode %>" /></label>
<input type="submit" value="Open" />
</form>
</asp:Content>
