<%@ Page Language="C#" MasterPageFile="~/MasterPage.Master" Inherits="Dipendenti_viewer_asp.home" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="SM" runat="server" />
    <asp:Panel ID="pricerca" runat="server">
        <p>Punto vendita <asp:DropDownList ID="pdv" runat="server" DataTextField="nomecentro" DataValueField="nomecentro" /></p>
        <p>Gruppo <asp:DropDownList ID="dcategoria" runat="server" DataTextField="descrizione" DataValueField="id"
                AutoPostBack="true" OnSelectedIndexChanged="dcategoria_SelectedIndexChanged" />
            Sottogruppo <asp:DropDownList ID="dsottogruppo" runat="server" DataTextField="descrizione" DataValueField="id" /></p>
        <p>Codice <asp:TextBox ID="codice_ean" runat="server" />
            <ajaxToolkit:AutoCompleteExtender ID="AutoCompleteEAN" runat="server" TargetControlID="codice_ean" ServiceMethod="GetEan" /></p>
        <p>Descrizione <asp:TextBox ID="descrizione" runat="server" />
            <ajaxToolkit:AutoCompleteExtender ID="AutoCompleteDESC" runat="server" TargetControlID="descrizione" ServiceMethod="GetDesc" /></p>
        <p><asp:CheckBox ID="chk_disponibili" runat="server" Text="Solo disponibili" /></p>
        <asp:Button ID="tcerca" runat="server" Text="Cerca" OnClick="tcerca_Click" />
        <p id="palert" runat="server" visible="false">Indicare un codice, una descrizione, un gruppo o un sottogruppo.</p>
    </asp:Panel>
</asp:Content>
