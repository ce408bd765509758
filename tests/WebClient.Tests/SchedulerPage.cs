using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Npgsql;
using Xunit;

namespace WebClient.Tests
{
    /// <summary>
    /// Default.aspx as a browser sees it: a GET, then postbacks that carry the page's fields back.
    /// Each page is a new session, so Session_Start sets the site's appSettings.
    /// </summary>
    public class SchedulerPage
    {
        public const string Prefix = "ctl00$ContentPlaceHolder1$Scheduler1$";
        /// <summary>
        /// Each page gets its own cookie container, so postbacks stay in one session and a new
        /// SchedulerPage starts a new one.
        /// </summary>
        private readonly HttpClient objClient = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        private readonly string strUrl;

        public string Html { get; private set; }

        /// <param name="bCelsius">the second application: °C, security level 1</param>
        public SchedulerPage(bool bCelsius = false)
        {
            // An environment variable overrides the local default for each of the two
            // applications.
            strUrl = (Environment.GetEnvironmentVariable(bCelsius ? "WEBCLIENT_CELSIUS_URL" : "WEBCLIENT_URL")
                ?? (bCelsius ? "http://127.0.0.1:8081/" : "http://127.0.0.1:8080/")) + "Default.aspx";
            Html = objClient.GetStringAsync(strUrl).Result;
        }

        /// <summary>
        /// Posts the form back; arrFields are pairs of a name under the control and its value (null leaves it out)
        /// </summary>
        public SchedulerPage Post(string strTarget, string strArgument, params string[] arrFields)
        {
            Dictionary<string, string> dicFields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input [^>]*>"))
            {
                string strType = Attribute(m.Value, "type");
                // A browser leaves out submit and image buttons it did not click and unchecked
                // checkboxes, so these are not posted.
                if (strType == "submit" || strType == "image" || (strType == "checkbox" && !m.Value.Contains("checked")))
                    continue;
                // A checked checkbox without a value attribute posts "on", the value the tests
                // also pass to tick one.
                dicFields[Attribute(m.Value, "name")] = strType == "checkbox" ? "on" : Attribute(m.Value, "value");
            }
            // A select posts the option marked selected; this pattern needs selected="selected" to
            // come before value.
            foreach (Match m in Regex.Matches(Html, "<select name=\"([^\"]*)\"(?s:.*?)<option selected=\"selected\" value=\"([^\"]*)\""))
                dicFields[m.Groups[1].Value] = m.Groups[2].Value;
            dicFields["__EVENTTARGET"] = strTarget;
            dicFields["__EVENTARGUMENT"] = strArgument;
            // Fields come in pairs, so an odd count makes arrFields[i + 1] throw.
            for (int i = 0; i < arrFields.Length; i += 2)
            {
                // Remove first, so a null value drops the field, which is how a checkbox is
                // unticked.
                dicFields.Remove(Prefix + arrFields[i]);
                if (arrFields[i + 1] != null)
                    dicFields[Prefix + arrFields[i]] = arrFields[i + 1];
            }
            HttpResponseMessage objResponse = objClient.PostAsync(strUrl, new FormUrlEncodedContent(dicFields)).Result;
            // The body is read before the status check, so a failing response throws with the
            // error page as its message.
            Html = objResponse.Content.ReadAsStringAsync().Result;
            if (objResponse.StatusCode != HttpStatusCode.OK)
                throw new InvalidOperationException(Html);
            return this;
        }

        public SchedulerPage Click(string strButton, params string[] arrFields)
        {
            // The clicked button is added last, so it wins over a field of the same name in
            // arrFields.
            return Post("", "", arrFields.Concat(new[] { strButton, "x" }).ToArray());
        }

        public SchedulerPage Menu(int intView)
        {
            return Post(Prefix + "Menu1", intView.ToString());
        }

        public SchedulerPage SelectGroup(int intGroupID)
        {
            // Option values start with the group ID and a semicolon; with no such option an empty
            // value is posted.
            string strValue = Regex.Match(Html, "<option[^>]*value=\"(" + intGroupID + ";[^\"]*)\"").Groups[1].Value;
            return Post(Prefix + "ddlNodeGroup", "", "ddlNodeGroup", strValue);
        }

        /// <summary>
        /// Clicks the delete image of the grid row that shows strRowText
        /// </summary>
        public SchedulerPage DeleteRow(string strRowText)
        {
            // strRowText goes into the pattern unescaped, and the row's delete image must be
            // followed directly by a cell that starts with it.
            Match m = Regex.Match(Html, "name=\"" + Regex.Escape(Prefix) + "([^\"]*linkbtnDelete)\"[^<]*</td><td>" + strRowText);
            Assert.True(m.Success, "no row " + strRowText);
            // An image button counts as clicked when its .x and .y coordinates are posted.
            return Post("", "", m.Groups[1].Value + ".x", "1", m.Groups[1].Value + ".y", "1");
        }

        /// <summary>
        /// The value of a text box or hidden field, by its name under the control
        /// </summary>
        public string Value(string strName)
        {
            Match m = Regex.Match(Html, "<input [^>]*name=\"" + Regex.Escape(Prefix + strName) + "\"[^>]*>");
            return Attribute(m.Value, "value");
        }

        public string Alert { get { return Script("alert"); } }
        public string Confirm { get { return Script("if \\(confirm"); } }
        public string Error
        {
            get { return WebUtility.HtmlDecode(Regex.Match(Html, "_lblMessage\"[^>]*>([^<]*)<").Groups[1].Value); }
        }

        /// <summary>
        /// The grid rows' last two cells: date and remarks, or remarks and date
        /// </summary>
        public string[] Rows
        {
            get { return Regex.Matches(Html, "<td>([^<]+)</td><td>([^<]*)</td>\\s*</tr>").Cast<Match>().Select(m => m.Groups[1].Value + " " + m.Groups[2].Value).ToArray(); }
        }

        private string Script(string strCall)
        {
            // Takes the first call's quoted argument and unescapes it; empty when the page has no
            // such call.
            return Regex.Unescape(Regex.Match(Html, strCall + "\\('(.*?)'\\)").Groups[1].Value);
        }

        private static string Attribute(string strTag, string strName)
        {
            // The leading space keeps a name from matching the tail of a longer attribute name; a
            // missing attribute gives "".
            return WebUtility.HtmlDecode(Regex.Match(strTag, " " + strName + "=\"([^\"]*)\"").Groups[1].Value);
        }
    }

    /// <summary>
    /// The site's database: put back to the controller's stand-in data, and queried for what the jobs stored
    /// </summary>
    public static class Database
    {
        /// <summary>
        /// CallerFilePath is fixed when this file is compiled, so Root is two directories above it
        /// and the source tree must be present where the tests run.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(SourceDirectory(), "..", ".."));
        private const string strConnection = "Host=127.0.0.1;Port=5432;Database=webclient;Username=webclient;Password=webclient";

        private static string SourceDirectory([CallerFilePath] string strPath = "")
        {
            return Path.GetDirectoryName(strPath);
        }

        public static void Reset()
        {
            // Drops pooled connections, so no test reuses one opened before the reset.
            NpgsqlConnection.ClearAllPools();
            // Schema and data run as one command, schema first, so the data lands in freshly made
            // tables.
            Execute(File.ReadAllText(Path.Combine(Root, "src/WebClient/App_Data/schema.sql")) + File.ReadAllText(Path.Combine(Root, "stubs/controller-data.sql")));
        }

        public static object Scalar(string strSql)
        {
            using (NpgsqlConnection objConnection = new NpgsqlConnection(strConnection))
            {
                objConnection.Open();
                // ExecuteScalar gives the first column of the first row; COUNT(*) comes back as a
                // long, hence 0L and 1L in the asserts.
                return new NpgsqlCommand(strSql, objConnection).ExecuteScalar();
            }
        }

        public static void Execute(string strSql)
        {
            Scalar(strSql);
        }
    }
}
