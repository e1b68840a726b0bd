<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.Analyses" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<% WriteHtml(); %>
<form id="frm" name="frm" method="get" action="Analyses.aspx">
<label>Mode <input name="mode" /></label>
<label>Name <input name="name" /></label>
<label>Copy from <input name="AddStatMode" /></label>
<label>Id <input name="id" /></label>
<input type="submit" value="Open" />
</form>
</asp:Content>
