<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.TextSearch" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<label>Language <select name="lang"><% WriteLanguages(); %></select></label>
</asp:Content>
