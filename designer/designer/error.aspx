<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>CRM.designer</title></head>
<body><p><%: Request.QueryString["message"] %></p></body>
</html>
