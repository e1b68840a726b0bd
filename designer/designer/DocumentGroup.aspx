<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.DocumentGroup" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<p><%: TableLabel %></p>
<form id="frm" name="frm" method="post" action="DocumentGroup.aspx">
<input type="hidden" name="docgroupid" value="<%= DocGroupId %>" />
<label>Description <input name="description" value="<%: Description %>" /></label>
<label>Add field id <input name="fieldselect" value="0" /></label>
<input type="hidden" name="formatinfo" value="" />
<input type="submit" value="Save" />
</form>
<script>var f = document.frm, add = function (name, value) { var i = document.createElement("input"); i.type = "hidden"; i.name = name; i.value = value; f.appendChild(i); }, i, j, v, keys = [];
for (i = 0; i < formats.length; i++) { v = formats[i]; keys.push(i); add("formatname_" + i, v[0]); if (v[2] >= 0 && v[3] >= 0) { add("textgroupid_" + i, v[2]); add("textid_" + i, v[3]); } add("fields_" + i, v[5].join(";")); add("flags_" + i, v[7]); for (j = 0; j < v[6].length; j++) add("langformat_" + i + "_" + v[6][j][0], v[6][j][1]); }
f.formatinfo.value = keys.join(";");</script>
</asp:Content>
