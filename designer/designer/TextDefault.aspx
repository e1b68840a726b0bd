<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.TextDefault" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<dl><dt>Text</dt><dd><%: Text %></dd><dt>Meaning</dt><dd><%: Meaning %></dd><dt>Description</dt><dd><%: Description %></dd><dt>Sealed</dt><dd><%= IsSealed %></dd><dt>Custom table</dt><dd><%= UseCustomTable %></dd><dt>Style</dt><dd><%: StyleComment %></dd></dl>
<form id="frm" name="frm" method="get" action="TextDefault.aspx">
<label>Text id <input name="textid" value="<%= TextId %>" /></label>
<label><input type="checkbox" name="bUseCustomTable" value="true" /> custom text</label>
<input type="submit" value="Open" />
</form>
</asp:Content>
