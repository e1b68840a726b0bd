<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.Header" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script>var alldirectbuttons = [], allinfoareas = [], allsubinfoareas = [], directbuttondescriptions = [], directbuttonimage = [], directbuttons = [], links = [], subinfoareas = [];
<% WriteScripts(); %></script>
<form id="frm" name="frm" method="post" action="Header.aspx">
<input type="hidden" name="lastmodifytime" value="<%: LastModifyTime %>" />
<input type="hidden" name="notsavedalreadyupdated" value="<%= NotSavedAlreadyUpdated %>" />
<input type="hidden" id="headerid" name="headerid" value="<%= HeaderId %>" /><input type="hidden" id="headergroupid" name="headergroupid" value="<%= HeaderGroupId %>" /><input type="hidden" id="headertypeid" name="headertypeid" value="<%= HeaderTypeId %>" /><input type="hidden" id="displaytype" name="displaytype" value="<%= DisplayType %>" /><input type="hidden" id="activetab" value="<%= CurrentActiveTab %>" />
<input type="hidden" name="textgroupid" /><input type="hidden" name="textid" />
<label>Name <input name="headername" value="<%: HeaderName %>" /></label>
<label>Description <input name="description" /></label>
<label>Info areas <input name="infoarealist" /></label>
<label>Links <input name="linklist" /></label>
<label>Buttons <input name="buttonlist" /></label>
<label>Button <input name="button" /></label>
<% WriteHtml(); %>
<input type="submit" value="Save" />
</form>
<script>frm.textgroupid.value = textgroupid; frm.textid.value = textid; frm.description.value = description;</script>
</asp:Content>
