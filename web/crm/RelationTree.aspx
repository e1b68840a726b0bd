<%@ Page Language="C#" Inherits="update.Web.Pages.RelationTree" %>
<!DOCTYPE html>
<html>
<head><title>Relation tree</title></head>
<body>
<form id="form" runat="server"></form>
</body>
</html>
