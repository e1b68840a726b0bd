<%@ Page Language="C#" Inherits="update.Web.Pages.FormatEdit" %>
<!DOCTYPE html>
<html>
<head><title>Format</title></head>
<body>
<form method="post" action="../api/formats/write-xml">
<textarea name="formatXml" rows="20" cols="100"><%: FormatXml %></textarea>
<input type="hidden" name="options.FormatOwnerUid" value="<%: Request.Params["uid"] %>" />
<input type="hidden" name="options.FormatOwnerAlias" value="<%: FormatAlias %>" />
<label><input type="checkbox" name="options.SaveAs" value="true" /> save as</label>
<input type="submit" value="Save" />
</form>
</body>
</html>
