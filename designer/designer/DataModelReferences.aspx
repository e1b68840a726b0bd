<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.DataModelReferences" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<form id="frm" name="frm" method="get" action="DataModelReferences.aspx">
<label>Mode <input name="Mode" /></label>
<label>Info area id <input name="tableid" /></label>
<label>Field id <input name="fieldid" /></label>
<label>Fields <input name="fields" /></label>
<label>Fields of deleted tables <input name="fieldsofdeletedtables" /></label>
<input type="submit" value="Open" />
</form>
</asp:Content>
