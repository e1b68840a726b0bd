<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.Designer" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>CRM.designer</title></head>
<body>
<script>var route = <%= Route %>;</script>
<a href="<%= ApplicationPath %>designer/main.aspx">CRM.designer</a>
</body>
</html>
