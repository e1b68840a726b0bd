<%@ Page Language="C#" Inherits="update.Web.Pages.Crm" %>
<!DOCTYPE html>
<html>
<head>
<crm:Head runat="server" IsRoot="true" />
<script type="text/javascript">var route = <%= Route %>, applicationPath = "<%= ApplicationPath %>";</script>
</head>
<body>
<form id="form" runat="server"></form>
</body>
</html>
