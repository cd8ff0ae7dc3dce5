<%@ Page Language="C#" MasterPageFile="~/MasterPage.Master" Inherits="Dipendenti_viewer_asp.visualizza_disponibilita_centri" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><asp:Literal ID="larticolo" runat="server" /></p>
    <asp:Repeater ID="dgDettagli" runat="server">
        <HeaderTemplate><table><tr><th>PDV</th><th>Qta</th><th>Prezzo</th><th>Costo</th></tr></HeaderTemplate>
        <ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("PDV")) %></td><td><%# HttpUtility.HtmlEncode(Eval("QTA")) %></td><td><%# HttpUtility.HtmlEncode(Eval("PREZZO")) %></td><td><%# HttpUtility.HtmlEncode(Eval("COSTO")) %></td></tr></ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</asp:Content>
