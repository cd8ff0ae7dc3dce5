<%@ Page Language="C#" MasterPageFile="~/MasterPage.Master" Inherits="Dipendenti_viewer_asp.autorizzazione_token" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><asp:Literal ID="lricerca" runat="server" /></p>
    <p id="p_ok" runat="server" visible="false">Esito registrato.</p>
    <div id="div_tabella_dati" runat="server">
        <asp:Repeater ID="rliste" runat="server" OnItemCommand="autorizza">
            <HeaderTemplate><table><tr><th>Id</th><th>Richiedente</th><th>Richiesta</th><th>Esito</th><th></th></tr></HeaderTemplate>
            <ItemTemplate><tr>
                <td><asp:Label ID="lid" runat="server" Text='<%# Eval("id") %>' /></td>
                <td><%# HttpUtility.HtmlEncode(Eval("richiedente")) %></td><td><%# HttpUtility.HtmlEncode(Eval("descrizione")) %></td>
                <td><asp:Label ID="lesito" runat="server" /></td>
                <td><asp:Button ID="taccetta" runat="server" Text="Accetta" /> <asp:Button ID="trifiuta" runat="server" Text="Rifiuta" /></td>
            </tr></ItemTemplate>
            <FooterTemplate></table></FooterTemplate>
        </asp:Repeater>
    </div>
    <asp:Button ID="tcancella" runat="server" Text="Chiudi" OnClick="tcancella_Click" />
</asp:Content>
