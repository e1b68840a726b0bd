<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.ConsistencyChecker" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<form id="form1" name="form1" method="post" action="ConsistencyChecker.aspx">
<% WriteHtml(); %>
</form>
</asp:Content>
