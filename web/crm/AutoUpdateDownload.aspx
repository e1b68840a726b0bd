<%@ Page Language="C#" Inherits="update.Web.Pages.AutoUpdateDownload" %>
