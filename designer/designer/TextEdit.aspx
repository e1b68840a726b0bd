<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.TextEdit" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScript(); %></script>
<p><%: LanguageName %> <%= Description %></p>
<% WriteDefault(); %>
<textarea id="text" name="text"><% WriteText(); %></textarea>
<form id="frm" name="frm" method="get" action="TextEdit.aspx">
<label>Text id <input name="textid" /></label>
<label>Language id <input name="langid" /></label>
<label>Language <input name="lang" /></label>
<label><input type="checkbox" name="bUseCustomTable" value="true" /> custom text</label>
<input type="submit" value="Open" />
</form>
</asp:Content>
