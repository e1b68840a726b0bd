<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.LanguagesExport" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<form id="frmLanguageSettings" name="frmLanguageSettings" method="post" action="LanguagesExport.aspx">
<% WriteHtml(); %>
<input type="submit" value="Save" />
</form>
</asp:Content>
