<%@ Page Language="C#" Inherits="update.Web.Pages.Calendar" %>
<!DOCTYPE html>
<html>
<head><title>Calendar</title></head>
<body>
<form id="form" runat="server"></form>
</body>
</html>
