<%@ Page Language="C#" MasterPageFile="~/MasterPage.Master" Inherits="Dipendenti_viewer_asp.DesignerPage_app_monitor" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <dx:ASPxDashboard ID="asp_dash" runat="server" OnDataLoading="asp_dash_DataLoading" />
</asp:Content>
