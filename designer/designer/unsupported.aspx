<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>CRM.designer</title></head>
<body><p>This browser is not supported by CRM.designer.</p></body>
</html>
