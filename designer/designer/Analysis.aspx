<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.Analysis" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script>var defaultvalues = [], extravalues = [], fieldtypes = [], queries = [], specflags = [], statfields = [], statflags = [], stattable = [], tables = [];
<% WriteScripts(); %></script>
<% WritePropertiesHtml(); %>
<form id="frm" name="frm" method="post" action="Analysis.aspx">
<input type="hidden" name="statid" value="<%= StatId %>" />
<input type="hidden" name="lastModifyTime" value="<%: LastModifyTime %>" />
<label>Query <input name="selQuery" /></label>
<label>Type <input name="selType" /></label>
<label>Bars <input name="maxbars" /></label>
<label>Options <input name="options" value="<%= Options %>" /></label>
<label>Flags <input name="flags" value="<%= Flags %>" /></label>
<label>Process id <input name="processid" value="-1" /></label>
<label>Description <input name="description" /></label>
<label>Migration version <input name="migrationVersion" value="0" /></label>
<label>Tables <input name="tabledefs" value="0" /></label>
<label>Table 0 (id;occurrence) <input name="table_0" /></label>
<label>Field ids <input name="fieldids" /></label>
<label>Extra values <input name="ExtraValueCount" value="0" /></label>
<label>Default values <input name="DefaultValueCount" value="0" /></label>
<input type="submit" value="Save" />
</form>
</asp:Content>
