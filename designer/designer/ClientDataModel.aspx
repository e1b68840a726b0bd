<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.ClientDataModel" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<form id="frm" name="frm" method="get" action="ClientDataModel.aspx">
<label>Mode <input name="mode" /></label>
<label>Data model <input name="dataModelName" /></label>
<input type="submit" value="Open" />
</form>
</asp:Content>
