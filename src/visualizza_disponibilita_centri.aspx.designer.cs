namespace Dipendenti_viewer_asp
{
    public partial class visualizza_disponibilita_centri
    {
        protected global::System.Web.UI.WebControls.Literal larticolo;
        protected global::System.Web.UI.WebControls.Repeater dgDettagli;
    }
}
