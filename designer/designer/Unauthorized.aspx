<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>CRM.designer</title></head>
<body><p>You are not authorized to open this page.</p></body>
</html>
