<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.UnitsVerticalOverview" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<form method="post" action="UnitsVerticalOverview.aspx">
<input type="hidden" name="Active" value="<%= ActiveUnitType %>" />
<% WriteHtml(); %>
</form>
</asp:Content>
