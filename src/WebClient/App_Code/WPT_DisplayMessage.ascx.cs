using System;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;

/// <summary>
/// Shows the messages of a page: a browser message box, error text, or a confirm box; and writes the log
/// </summary>
public class WPT_DisplayMessage : System.Web.UI.UserControl
{
    #region Class Members
    protected Label lblMessage;
    private static readonly object objLogLock = new object();
    #endregion

    #region Properties
    public string Message { get; set; }
    /// <summary>
    /// Client ID of the button that the confirm box clicks on OK
    /// </summary>
    public string ConfirmButtonID { get; set; }
    #endregion

    #region Functions
    /// <summary>
    /// Shows Message in a browser message box (registered on the page, so it shows while this control is hidden)
    /// </summary>
    public void DisplayMessageBox()
    {
        Page.ClientScript.RegisterStartupScript(typeof(WPT_DisplayMessage), "MessageBox",
            "alert('" + HttpUtility.JavaScriptStringEncode(Message) + "');", true);
    }

    /// <summary>
    /// Shows Message as error text in this control
    /// </summary>
    public void DisplayError()
    {
        lblMessage.Text = HttpUtility.HtmlEncode(Message);
    }

    /// <summary>
    /// Asks the browser's confirm with Message and, on OK, clicks the element ConfirmButtonID
    /// </summary>
    public void DisplayConfirmMessageBox()
    {
        Page.ClientScript.RegisterStartupScript(typeof(WPT_DisplayMessage), "ConfirmMessageBox",
            "if (confirm('" + HttpUtility.JavaScriptStringEncode(Message) + "')) document.getElementById('" + ConfirmButtonID + "').click();", true);
    }

    /// <summary>
    /// Writes a line to App_Data/WebClient.log
    /// </summary>
    /// <param name="strMessage">string</param>
    /// <param name="strDetail">string</param>
    /// <param name="strSource">string</param>
    public void Log(string strMessage, string strDetail, string strSource)
    {
        lock (objLogLock)
        {
            File.AppendAllText(Server.MapPath("~/App_Data/WebClient.log"), string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}: {3} {4}{5}",
                DateTime.Now, Session["UserID"], strSource, strMessage, strDetail, Environment.NewLine));
        }
    }
    #endregion
}
