using System;
using System.Configuration;

namespace ASP
{
    /// <summary>
    /// The application class that the controls name (ASP.global_asax).
    /// Its Session_Start stands in for the sign-in, which is not part of this project:
    /// it sets the session values the controls read from the appSettings of Web.config.
    /// </summary>
    public class global_asax : System.Web.HttpApplication
    {
        protected void Session_Start(object sender, EventArgs e)
        {
            foreach (string strKey in new string[] { "UserID", "SecurityLevel", "TempUnitF", "ExceptionDisplayFlag" })
            {
                Session[strKey] = ConfigurationManager.AppSettings[strKey];
            }
        }
    }
}
