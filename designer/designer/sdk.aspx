<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>CRM.designer SDK</title></head>
<body><h1>Sample <%: RouteData.Values["sample"] %></h1></body>
</html>
