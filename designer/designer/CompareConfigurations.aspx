<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.CompareConfigurations" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<form id="frm" name="frm" onsubmit="compare(); return false;">
<label>Configuration <select name="config1"></select></label>
<label>with <select name="config2"></select></label>
<label>Field group <input name="fieldgroup" /></label>
<label>Control <select name="controltype"></select></label>
<input type="submit" value="Compare" />
</form>
<div id="result"></div>
<script>var f = document.frm, result = document.getElementById("result"), configs = {}, skip = ["id", "configId", "fieldGroupId", "fieldControlId", "key", "lastModifyTime", "overrideMissedChanges"];
function call(path, args) { return fetch("../api/" + path, { method: "POST", credentials: "same-origin", headers: { "Content-Type": "application/json" }, body: JSON.stringify(args) }).then(function (r) { return r.text(); }).then(function (t) { return t ? JSON.parse(t) : null; }); }
function option(s, value, text) { var o = document.createElement("option"); o.value = value; o.text = text; s.add(o); }
function line(text) { var p = document.createElement("p"); p.textContent = text; result.appendChild(p); }
function row(t, cells, tag) { var r = t.insertRow(); cells.forEach(function (c) { var d = document.createElement(tag); d.textContent = c == null ? "(none)" : c; r.appendChild(d); }); }
// The control's properties and those of its fields, panels, … as "fields[0].width" = 35, without the ids that always differ between configurations.
function flat(o, path, r) { for (var k in o) if (skip.indexOf(k) < 0) { var v = o[k], n = Array.isArray(o) ? path + "[" + k + "]" : path ? path + "." + k : k; if (v !== null && typeof v == "object") flat(v, n, r); else r[n] = v; } return r; }
// field-control/read-by-name reads the control of the session's configuration, so the session visits each configuration in turn.
function read(id) { return call("session/access", [+id, <%= VerticalId %>]).then(function () { return call("field-control/read-by-name", [f.fieldgroup.value, f.controltype.value]); }); }
function show(ids, controls) {
  var names = ids.map(function (id) { return configs[id]; }), what = f.controltype.value + " control of " + f.fieldgroup.value, missing = false, a, b, k, diff = [], t;
  controls.forEach(function (c, i) { if (!c || c.error) { missing = true; line(names[i] + " has no " + what + (c ? ": " + c.error.message : ".")); } });
  if (missing) return;
  a = flat(controls[0], "", {}); b = flat(controls[1], "", {});
  for (k in b) if (!(k in a)) a[k] = null;
  for (k in a) if (a[k] !== (k in b ? b[k] : null)) diff.push([k, a[k], b[k]]);
  if (!diff.length) { line(names[0] + " and " + names[1] + " agree on the " + what + "."); return; }
  line(names[0] + " and " + names[1] + " differ in the " + what + ":");
  t = document.createElement("table"); row(t, ["Property"].concat(names), "th");
  diff.forEach(function (d) { row(t, d, "td"); });
  result.appendChild(t);
}
function compare() {
  var ids = [f.config1.value, f.config2.value], controls = [];
  result.textContent = "";
  read(ids[0]).then(function (c) { controls[0] = c; return read(ids[1]); }).then(function (c) { controls[1] = c; show(ids, controls); }, function (e) { line(e.message); })
    .then(function () { return call("session/access", [<%= ConfigId %>, <%= VerticalId %>]); });
}
model.controlTypes.forEach(function (t) { option(f.controltype, t.name, t.name); });
call("designer-configuration/get-by-id", []).then(function (r) { for (var id in r) { configs[id] = r[id].name + " (" + id + ")"; option(f.config1, id, configs[id]); option(f.config2, id, configs[id]); } });
</script>
</asp:Content>
