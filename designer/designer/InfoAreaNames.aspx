<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.InfoAreaNames" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<p>Text group <%: TextGroupName %> (<%= LocalTextGroupId %>) of <%: ConfigName %>, next id <%= NextId %></p>
<form id="frm" name="frm" method="post" action="InfoAreaNames.aspx">
<label>Info area <input name="infoarealist" /></label>
<p>For the info area X: addinfo_X, text_sX (singular) and text_pX (plural).</p>
<input type="submit" value="Save" />
</form>
</asp:Content>
