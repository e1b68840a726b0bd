<%@ Page Language="C#" Inherits="update.Web.Pages.AnonymousPage" %>
<!DOCTYPE html>
<html>
<head><title>Unsupported browser</title></head>
<body>
<p>This browser is not supported.</p>
</body>
</html>
