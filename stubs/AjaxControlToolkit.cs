// Stand-in for AjaxControlToolkit, which no registry here serves: only what the pages use.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    // A container that renders its content.
    public class Accordion : Panel
    {
    }

    // In the browser: on typing in the target textbox, calls the page method ServiceMethod
    // with the typed text as prefixText and offers the strings it returns as suggestions.
    public class AutoCompleteExtender : Control
    {
        public string TargetControlID { get; set; }
        public string ServiceMethod { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            string target = NamingContainer.FindControl(TargetControlID).ClientID;
            string lista = ClientID + "_lista";
            writer.Write("<datalist id=\"" + lista + "\"></datalist><script>(function(){" +
                "var t=document.getElementById('" + target + "'),l=document.getElementById('" + lista + "');" +
                "t.setAttribute('list','" + lista + "');t.setAttribute('autocomplete','off');" +
                "t.addEventListener('input',function(){var x=new XMLHttpRequest();" +
                "x.open('POST',location.pathname+'/" + ServiceMethod + "');" +
                "x.setRequestHeader('Content-Type','application/json; charset=utf-8');" +
                "x.onload=function(){l.innerHTML='';JSON.parse(x.responseText).d.forEach(function(s){" +
                "var o=document.createElement('option');o.value=s;l.appendChild(o);});};" +
                "x.send(JSON.stringify({prefixText:t.value,count:10}));});})();</script>");
        }
    }
}
