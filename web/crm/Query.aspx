<%@ Page Language="C#" Inherits="update.Web.Pages.Query" %>
<!DOCTYPE html>
<html>
<head><title>Query</title></head>
<body>
<form id="form" runat="server" method="get">
<label>Query <input name="Query" value="<%: QueryName %>" /></label>
<label>Scope <input name="Scope" value="<%: Scope %>" /></label>
<label>Format type <input name="FormatType" value="<%: FormatType %>" /></label>
<input type="submit" value="Execute" />
</form>
</body>
</html>
