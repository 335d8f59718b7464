/*
 * These helpers convert values with failures turned into zero or "", send trace lines to standard
 * error, and split "key=value" text. They also read request and config values. VContexts is the
 * case-insensitive string map used for query rows, panel values and page status, and its ToString
 * gives the URL-encoded text that WebPanels stores and parses back.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
    public static class Util
    {
        public static bool IsNullOrEmpty(string cValue)
        {
            return string.IsNullOrEmpty(cValue);
        }

        /// <summary>
        /// Zero counts as empty.
        /// </summary>
        public static bool IsNullOrEmpty(decimal nValue)
        {
            return nValue == 0;
        }
    }

    public class XConvert
    {
        public string ZZLiveBlock = "";
        public StreamContext Trans;

        public string ToString(object objValue)
        {
            return Convert.ToString(objValue, CultureInfo.InvariantCulture);
        }

        public int ToInt(string cValue)
        {
            int nValue;
            // A failed parse leaves 0, so "abc" and "" both give 0. The current culture is used
            // here.
            int.TryParse(cValue, out nValue);
            return nValue;
        }

        public decimal ToDecimal(string cValue)
        {
            decimal nValue;
            // Parsing uses invariant culture with NumberStyles.Number, so "1,234.50" gives
            // 1234.50; a failure gives 0.
            decimal.TryParse(cValue, NumberStyles.Number, CultureInfo.InvariantCulture, out nValue);
            return nValue;
        }

        public string ToDateTimeString(DateTime dValue)
        {
            // An unset DateTime becomes "", and any other value uses a 24-hour clock.
            return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    // Debug lines where IXLELIN_DEBUG_LOG is on, errors always; both to the server's error output.
    public static class ZZTrace
    {
        /// <summary>
        /// This static flag is false unless it is set.
        /// </summary>
        public static bool IXLELIN_DEBUG_LOG;

        public static void Debug(string cFile, string cText)
        {
            if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine(cFile + " " + cText);
        }

        public static void Error(string cFile, object objError)
        {
            Console.Error.WriteLine(cFile + " " + objError);
        }
    }

    // "a=1|b=2" into a["a"], a["b"]; with DecodeBase64 each piece is base64 before it is split.
    public class Spliter
    {
        private string _Text;
        private VContexts _Values = new VContexts();
        public char Separator = '|';
        public char Separatorb = '=';
        public bool DecodeBase64;

        public Spliter(string cText)
        {
            _Text = cText;
        }

        public void Split()
        {
            foreach (string cPart in _Text.Split(Separator))
            {
                // Each piece is decoded as base64 into UTF-8 text, and a piece that is not valid
                // base64 throws FormatException.
                string cItem = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(cPart)) : cPart;
                int nIndex = cItem.IndexOf(Separatorb);
                // The key ends at the first '=', so "a=b=c" sets a to "b=c". Pieces with no '=' or
                // starting with '=' are dropped, and a repeated key keeps its last value.
                if (nIndex > 0) _Values[cItem.Substring(0, nIndex)] = cItem.Substring(nIndex + 1);
            }
        }

        public string this[string cKey]
        {
            // Split must be called first, or every key gives "".
            get { return _Values.getValue(cKey); }
        }
    }

    public static class ZZGeneral
    {
        // the name of the connection string setting of the program's database
        public static string DbName()
        {
            // A missing setting gives null.
            return ConfigurationManager.AppSettings["DbName"];
        }

        public static string XRequest(string cName)
        {
            HttpRequest objRequest = HttpContext.Current.Request;
            // The form is checked before the query string, and the result is "" when neither has
            // the name.
            return objRequest.Form[cName] ?? objRequest.QueryString[cName] ?? "";
        }

        public static string Base64Encoder(string cText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
        }
    }

    // Named values, "" where a name has none.
    public class VContexts
    {
        /// <summary>
        /// Keys ignore case, so "ar_no" and "AR_NO" are the same entry.
        /// </summary>
        internal Dictionary<string, string> Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string this[string cKey]
        {
            get { return getValue(cKey); }
            set { Values[cKey] = value; }
        }

        public int Count
        {
            get { return Values.Count; }
        }

        public string getValue(string cKey)
        {
            string cValue;
            return Values.TryGetValue(cKey, out cValue) ? cValue : "";
        }

        public int getInteger(string cKey)
        {
            return new XConvert().ToInt(getValue(cKey));
        }

        public bool getBoolean(string cKey)
        {
            // Y, YES, 1 and TRUE count as true in any case. A missing key makes "||", which is not
            // found, so it gives false.
            return "|Y|YES|1|TRUE|".Contains("|" + getValue(cKey).ToUpper() + "|");
        }

        public override string ToString()
        {
            // Keys and values are URL-encoded, so a = "1 2" and b = "x" give "a=1+2&b=x".
            return string.Join("&", Values.Select(x => HttpUtility.UrlEncode(x.Key) + "=" + HttpUtility.UrlEncode(x.Value)));
        }
    }
}
