<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.Login" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<% if (Request.QueryString["expired"] != null) { %><p>The session has expired; please sign in again.</p><% } %>
<form id="frm" name="frm" onsubmit="login(); return false;">
<label>User <input name="UserName" /></label>
<label>Password <input name="Password" type="password" /></label>
<input type="submit" value="Sign in" />
</form>
<p id="message"></p>
<script>// The channel answers the start page ("~/" is the designer's root, one folder up), or the error of a refused sign-in.
function login() {
  var f = document.frm;
  fetch("../api/authentication/login", { method: "POST", credentials: "same-origin", headers: { "Content-Type": "application/json" }, body: JSON.stringify([{ UserName: f.UserName.value, Password: f.Password.value }]) })
    .then(function (r) { return r.json(); })
    .then(function (r) { if (r.startPage) location.href = r.startPage.replace("~/", "../"); else document.getElementById("message").textContent = r.error.message; });
}
</script>
</asp:Content>
