using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using MySqlConnector;
using Ixlelin.Framework.Util;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.Tests
{
    // Each test starts from the shipped schema, data and sign-in stand-in (live block DEMO), and requests
    // UID02205B.aspx from ASP.NET as the server does: web.config hands it to UID02205BUI.
    public class PanelTest
    {
        /// <summary>
        /// Climbs from the test build folder to the folder that holds db/, stubs/, tests/ and web/.
        /// </summary>
        private static readonly string ROOT = AppDomain.CurrentDomain.BaseDirectory + "/../../../../";
        // the program served from tests/bin/web as from web/, with the program's web.config
        private static readonly Host HOST = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", ROOT + "tests/bin/web");

        // requests and the program's own code run in the served program's AppDomain, which reads its web.config
        public class Host : MarshalByRefObject
        {
            /// <summary>
            /// The fields travel as a GET query string, and the page's HTML is returned as text.
            /// </summary>
            public string Run(string cQuery)
            {
                StringWriter objWriter = new StringWriter();
                HttpRuntime.ProcessRequest(new SimpleWorkerRequest("UID02205B.aspx", cQuery, objWriter));
                return objWriter.ToString();
            }

            public string Call(Func<string> objCode)
            {
                return objCode();
            }

            public string Sql(string cSQL)
            {
                // This runs in the served program's AppDomain, so the connection string comes from
                // its web.config.
                using (MySqlConnection objConnection = new MySqlConnection(ConfigurationManager.ConnectionStrings[ZZGeneral.DbName()].ConnectionString))
                {
                    objConnection.Open();
                    // This gives the first column of the first row. When there is no row or the
                    // value is NULL, the result is "". With the invariant culture, decimals keep a
                    // dot, as in 78.00.
                    return Convert.ToString(new MySqlCommand(cSQL, objConnection).ExecuteScalar(), CultureInfo.InvariantCulture);
                }
            }
        }

        public PanelTest()
        {
            // The files run as one batch, so each must end its own last statement. xUnit builds a
            // new instance for each test and all tests share one database, so tests are not run in
            // parallel.
            Sql(string.Concat(new[] { "db/schema.sql", "db/data.sql", "stubs/signin.sql" }.Select(x => File.ReadAllText(ROOT + x))));
        }

        protected static string Sql(string cSQL)
        {
            return HOST.Sql(cSQL);
        }

        // runs code of the program where it finds its settings; the code captures no variable
        protected static string Call(Func<string> objCode)
        {
            return HOST.Call(objCode);
        }

        // the first request of the page: DEMO's live block and the header's voucher, as the header panel hands them over
        protected const string OPEN = "ZZLiveBlock=DEMO&UID02205A.XAR_NO=AR0001";

        protected static string Page(string cQuery)
        {
            return HOST.Run(cQuery);
        }

        // posts the page's fields back as a browser does, with an event, the status it leads to and changed values
        protected static string Post(string cPage, string cEvent, string cStatus, params string[] cValues)
        {
            // Distinct keeps ToDictionary from throwing when a name repeats. Only inputs and
            // textareas are collected, so a select is posted only when passed in cValues.
            Dictionary<string, string> objFields = Regex.Matches(cPage, "<(?:input|textarea)[^>]* name=\"([^\"]*)\"").Cast<Match>()
                .Select(x => x.Groups[1].Value).Distinct().ToDictionary(x => x, x => Field(cPage, x));
            objFields["ZZEventArgs"] = cEvent;
            objFields["ZZEventStatus"] = cStatus;
            // Only the first '=' splits, so a value may hold '='. Values given here override what
            // the page holds.
            foreach (string cValue in cValues) objFields[cValue.Split('=')[0]] = cValue.Substring(cValue.IndexOf('=') + 1);
            return HOST.Run(string.Join("&", objFields.Select(x => x.Key + "=" + HttpUtility.UrlEncode(x.Value))));
        }

        protected static string Field(string cPage, string cName)
        {
            // The value must follow the name in the tag. A field not on the page gives "".
            Match objMatch = Regex.Match(cPage, "name=\"" + Regex.Escape(cName) + "\"[^>]*?(?:value=\"([^\"]*)\"[^>]*>|>([^<]*)</textarea>)");
            return WebUtility.HtmlDecode(objMatch.Groups[1].Value + objMatch.Groups[2].Value);
        }

        protected static string Messages(string cPage)
        {
            // A page without messages gives "".
            return string.Join("; ", Regex.Matches(cPage, "<p class=\"ZZException\">(.*?)</p>").Cast<Match>().Select(x => x.Groups[1].Value));
        }

        // the line keys of the grid's rows
        protected static string[] Grid(string cPage)
        {
            // Only rows with an onclick count, and their first cell is taken as the line key.
            return Regex.Matches(cPage, "<tr onclick=[^>]*><td>(\\w+)</td>").Cast<Match>().Select(x => x.Groups[1].Value).ToArray();
        }
    }
}
