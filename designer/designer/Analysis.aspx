<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.Analysis" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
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
<script>var defaultvalues = [], extravalues = [], fieldtypes = [], queries = [], specflags = [], statfields = [], statflags = [], stattable = [], tables = [];
<% WriteScripts(); %>
var f = document.frm, add = function (name, value) { var i = document.createElement("input"); i.type = "hidden"; i.name = name; i.value = value; f.appendChild(i); }, i, v;
f.selQuery.value = queryname; f.selType.value = defaulttype; f.maxbars.value = maxbars; f.processid.value = processid; f.description.value = description;
f.tabledefs.value = stattable.length; f.ExtraValueCount.value = extravalues.length; f.DefaultValueCount.value = defaultvalues.length;
for (i = 0; i < stattable.length; i++) if (i) add("table_" + i, stattable[i][0] + ";" + stattable[i][1]); else f.table_0.value = stattable[0][0] + ";" + stattable[0][1];
for (i = 0; i < statfields.length; i++) { v = statfields[i]; add("fieldids", "f" + i); add("fielddef_f" + i, v[0] + ";" + v[1] + ";" + v[6]); add("defstart_f" + i, v[7]); add("defend_f" + i, v[8]); add("slice_f" + i, v[9]); add("listnr_f" + i, v[10]); add("listwidth_f" + i, v[11]); add("category_f" + i, v[12] || ""); }
for (i = 0; i < extravalues.length; i++) { v = extravalues[i]; add("ExtraValueName" + i, v[0]); add("ExtraValue" + i, v[1] + ";" + v[3] + ";" + v[4] + ";" + v[6]); add("ExtraValueParameter" + i, v[2]); add("ExtraValueOptions" + i, v[7]); }
for (i = 0; i < defaultvalues.length; i++) { v = defaultvalues[i]; add("DefaultValue" + i, v[0] + ";" + v[1] + ";" + v[2]); add("DefaultValueName" + i, v[3]); }
</script>
</asp:Content>
