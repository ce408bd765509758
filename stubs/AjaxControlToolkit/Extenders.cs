// Stand-in for the AjaxControlToolkit assembly, which the NuGet registry here does not serve.
// It holds only the two extenders that the Scheduler markup uses, with the properties that the markup sets,
// each doing its work in the browser in the plainest way, with an inline script rendered after it.
using System.Web;
using System.Web.UI;

namespace AjaxControlToolkit
{
    /// <summary>
    /// The kinds of characters a FilteredTextBoxExtender lets through
    /// </summary>
    public enum FilterTypes
    {
        Numbers
    }

    /// <summary>
    /// Base of the extenders: finds the target control's client ID
    /// </summary>
    public abstract class ExtenderBase : Control
    {
        public string TargetControlID { get; set; }

        protected string GetClientID(string strControlID)
        {
            return NamingContainer.FindControl(strControlID).ClientID;
        }

        protected void RenderScript(HtmlTextWriter writer, string strScript)
        {
            writer.Write("<script type=\"text/javascript\">(function(){" + strScript + "})();</script>");
        }
    }

    /// <summary>
    /// Keeps the characters that are not allowed out of its target text box
    /// </summary>
    public class FilteredTextBoxExtender : ExtenderBase
    {
        public FilterTypes FilterType { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            RenderScript(writer, "var t=document.getElementById('" + GetClientID(TargetControlID) + "');" +
                "t.addEventListener('input',function(){var s=t.value.replace(/[^0-9]/g,'');if(s!=t.value)t.value=s;});");
        }
    }

    /// <summary>
    /// Lets the user pick a date into its target text box from its popup button, in the Format given
    /// </summary>
    public class CalendarExtender : ExtenderBase
    {
        public string PopupButtonID { get; set; }
        public string Format { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            RenderScript(writer, "var t=document.getElementById('" + GetClientID(TargetControlID) + "')," +
                "b=document.getElementById('" + GetClientID(PopupButtonID) + "'),f='" + HttpUtility.JavaScriptStringEncode(Format) + "';" +
                "b.addEventListener('click',function(e){e.preventDefault();var d=document.createElement('input');d.type='date';" +
                "d.addEventListener('change',function(){var p=d.value.split('-');" +
                "t.value=f.replace('yyyy',p[0]).replace('MM',p[1]).replace('dd',p[2]);d.parentNode.removeChild(d);});" +
                "b.parentNode.insertBefore(d,b.nextSibling);d.focus();});");
        }
    }
}
