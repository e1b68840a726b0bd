<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.Catalogs" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script>var aCatVals = [], aChildUsages = [], aConfigs = [], aParentCatVals = [], aUsage = [];
<% WriteScripts(); %></script>
<form id="frm" name="frm" method="post" action="Catalogs.aspx">
<input type="hidden" name="KatNr" value="<%= KatNr %>" />
<label>Catalog value id <input name="catvalids" /></label>
<label>Action <select name="sel_0"><option value="edit">edit</option><option value="del">delete</option><option value="move">move to</option></select></label>
<label>Move to value id <input name="selMove_0" /></label>
<label>Default text <input name="defaulttext_0" /></label>
<label>Display text <input name="displaytext_0" /></label>
<label>Tenant <input name="tenantno_0" value="0" /></label>
<label>External key <input name="extkey_0" /></label>
<label>Sync mode <input name="syncmode" value="0" /></label>
<input type="submit" value="Save" />
</form>
</asp:Content>
