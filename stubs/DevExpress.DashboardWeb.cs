// Stand-in for the DevExpress.DashboardWeb renderer, which no registry here serves: ASPxDashboard keeps
// the opened dashboard document and renders its title and parameter values as plain HTML.
using System;
using System.Web;
using System.Web.UI;
using System.Xml.Linq;

namespace DevExpress.DashboardWeb
{
    public class ASPxDashboard : Control
    {
        private XDocument documento;

        public event EventHandler<DataLoadingWebEventArgs> DataLoading;

        public void OpenDashboard(XDocument documento)
        {
            this.documento = documento;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (documento == null)
                return;
            DataLoading?.Invoke(this, new DataLoadingWebEventArgs());
            XElement titolo = documento.Root.Element("Title");
            writer.Write("<div id=\"" + ClientID + "\"><h2>" + HttpUtility.HtmlEncode(titolo == null ? "" : (string)titolo.Attribute("Text")) + "</h2><dl>");
            foreach (XElement p in documento.Descendants("Parameter"))
                writer.Write("<dt>" + HttpUtility.HtmlEncode((string)p.Attribute("Name")) + "</dt><dd>" + HttpUtility.HtmlEncode((string)p.Attribute("Value")) + "</dd>");
            writer.Write("</dl></div>");
        }
    }

    public static class DashboardConfigurator
    {
        public static bool PassCredentials { get; set; }
    }

    /// <summary>
    /// This stub carries no data source name and no Data property, unlike DevExpress, whose
    /// handlers set Data to supply each data source.
    /// </summary>
    public class DataLoadingWebEventArgs : EventArgs
    {
    }
}
