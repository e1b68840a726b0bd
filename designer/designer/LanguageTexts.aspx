<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.LanguageTexts" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<p><%: Description %></p>
<form id="frm" name="frm" method="post" action="LanguageTexts.aspx">
<input type="hidden" name="textgroupid" value="<%= TextGroupId %>" />
<input type="hidden" name="groupname" value="<%: GroupName %>" />
<input type="hidden" name="mode" value="<%: Mode %>" />
<input type="hidden" name="lang" value="<%= LangId %>" />
<table>
<% using (var texts = GetTextFromGroup(TextGroupId, ConfigId)) { while (!texts.EOF) { %><input type="hidden" name="textids" value="<%= texts.GetInt("textid") %>" /><% WriteText(texts.GetInt("nr"), texts.GetInt("textid"), texts.GetInt("configid")); texts.MoveNext(); } } %>
</table>
<input type="submit" value="Save" />
</form>
</asp:Content>
