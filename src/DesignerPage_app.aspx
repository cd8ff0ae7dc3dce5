<%@ Page Language="C#" MasterPageFile="~/MasterPage.Master" Inherits="Dipendenti_viewer_asp.DesignerPage_app" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="script1" runat="server" />
    <ajaxToolkit:Accordion ID="MyAccordion" runat="server">
        <asp:Panel ID="panel_configurazione" runat="server">
            <asp:DropDownList ID="elencod" runat="server" DataTextField="nome" DataValueField="id"
                AutoPostBack="true" OnSelectedIndexChanged="elencod_SelectedIndexChanged" />
            Dal <asp:TextBox ID="tdatada" runat="server" />
            Al <asp:TextBox ID="tdataa" runat="server" />
            <asp:Button ID="bt_cerca" runat="server" Text="Cerca" OnClick="bt_cerca_Click" />
        </asp:Panel>
    </ajaxToolkit:Accordion>
    <dx:ASPxDashboard ID="asp_dash" runat="server" OnDataLoading="asp_dash_DataLoading" />
</asp:Content>
