<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.AttributeList" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<input type="hidden" id="attributeid" value="<%= AttributeId %>" />
</asp:Content>
