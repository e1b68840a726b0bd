<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.DocumentGroups" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script>function new_docgroup() { var f = document.frm; f.elements["name"].value = f.docgroupname.value; f.tableid.value = f.infoarea.value; f.submit(); }</script>
<form id="frm" name="frm" method="get" action="DocumentGroups.aspx">
<input type="hidden" name="modus" value="Add" />
<input type="hidden" name="name" />
<input type="hidden" name="tableid" />
<% WriteHtml(); %>
</form>
</asp:Content>
