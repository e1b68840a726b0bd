<%@ Application Language="C#" Inherits="update.Server.Web.Global" %>
