<%@ Page Language="C#" Inherits="update.Web.Pages.FileUpload" %>
<!DOCTYPE html>
<html>
<head><title>Upload</title></head>
<body>
<form id="form" runat="server" enctype="multipart/form-data">
<input type="file" name="file" />
<input type="submit" value="Upload" />
</form>
</body>
</html>
