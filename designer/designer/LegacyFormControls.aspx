<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.LegacyFormControls" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<form id="frm" name="frm" method="get" action="LegacyFormControls.aspx">
<label>Control id <input name="id" /></label>
<label>Mode <input name="mode" /></label>
<label>Type <input name="type" /></label>
<label>Name <input name="name" /></label>
<label>Class name <input name="updClassname" /></label>
<label>Vertical <input name="updVertical" /></label>
<% WriteHtml(); %>
<input type="submit" value="Open" />
</form>
</asp:Content>
