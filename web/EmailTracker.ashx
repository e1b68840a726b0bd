<%@ WebHandler Language="C#" Class="update.Web.EmailTracker" %>
