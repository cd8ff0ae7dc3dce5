<%@ Page Language="C#" MasterPageFile="~/MasterPage.Master" Inherits="Dipendenti_viewer_asp.ricerca_magazzino" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><asp:Literal ID="lricerca" runat="server" /></p>
    <asp:Button ID="tcancella" runat="server" Text="Nuova ricerca" OnClick="tcancella_Click" />
    <asp:Button ID="tespandi" runat="server" Text="Dettaglio per negozio" OnClick="tespandi_Click" />
    <asp:Button ID="tnascondi" runat="server" Text="Nascondi dettaglio" OnClick="tnascondi_Click" Visible="false" />
    <p id="palert" runat="server" visible="false">Nessun articolo trovato.</p>
    <div id="div_tabella_dati" runat="server">
        <asp:Repeater ID="rdettagli" runat="server">
            <HeaderTemplate><table><tr><th>Codice</th><th>Descrizione</th><th>Prezzo</th><th>Costo</th><th>Qta</th></tr></HeaderTemplate>
            <ItemTemplate><tr>
                <td><a href='visualizza_disponibilita_centri.aspx?codice=<%# HttpUtility.UrlEncode(Eval("codice") + "") %>&amp;descrizione=<%# HttpUtility.UrlEncode(Eval("descrizione") + "") %>'><%# HttpUtility.HtmlEncode(Eval("codice")) %></a></td>
                <td><%# HttpUtility.HtmlEncode(Eval("descrizione")) %></td><td><%# HttpUtility.HtmlEncode(Eval("prezzo")) %></td><td><%# HttpUtility.HtmlEncode(Eval("costo")) %></td><td><%# HttpUtility.HtmlEncode(Eval("qta")) %></td>
            </tr></ItemTemplate>
            <FooterTemplate></table></FooterTemplate>
        </asp:Repeater>
    </div>
    <asp:GridView ID="dgDettagliOld" runat="server" Visible="false" OnRowDataBound="dgDettagliOld_RowDataBound" />
</asp:Content>
