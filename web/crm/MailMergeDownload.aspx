<%@ Page Language="C#" Inherits="update.Web.Pages.MailMergeDownload" %>
