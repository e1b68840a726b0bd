<%@ Page Language="C#" Inherits="update.Server.Web.Pages.AutoUpdateDownload" %>
