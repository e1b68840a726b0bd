<%@ Page Language="C#" Inherits="update.Configuration.Designer.Pages.AnalysisChartTypes" MasterPageFile="Designer.Master" %>
<asp:Content ContentPlaceHolderID="Body" runat="server">
<script><% WriteScripts(); %></script>
<% WriteHtml(); %>
</asp:Content>
