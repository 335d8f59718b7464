using System;
using System.Collections.Generic;
using System.Globalization;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Ixlelin.Tests")]

namespace Ixlelin.Framework
{
    // The base of the program's logic: the transaction, the logged-on session and user, the panel.
    public class BLogic
    {
        public StreamContext Trans;
        public string ZZLiveBlock = "";
        public string ZZLOGON_ID = "";
        public string UID_CODE = "";

        // the rows of a query on the program's own tables, values as parameters @p0, @p1, ...
        protected List<VContexts> Select(string cSQL, params object[] objValues)
        {
            string[] cNames;
            List<VContexts> objContexts = new List<VContexts>();
            foreach (object[] objRow in Trans.Rows(cSQL, objValues, out cNames))
            {
                VContexts objContext = new VContexts();
                for (int i = 0; i < cNames.Length; i++)
                {
                    objContext[cNames[i]] = Convert.ToString(objRow[i], CultureInfo.InvariantCulture);
                }
                objContexts.Add(objContext);
            }
            return objContexts;
        }

        // the first row of the query, or an empty one
        protected VContexts First(string cSQL, params object[] objValues)
        {
            List<VContexts> objContexts = Select(cSQL, objValues);
            return objContexts.Count > 0 ? objContexts[0] : new VContexts();
        }
    }

    public class XEventArgs
    {
        public string UDEF_CODE = "";
        public string Events = "";
        public string STATUS_CODE = "";
        public string Sender = "";
        public int Top;
        public VContexts Data = new VContexts();
    }

    public class LogisticException : Exception
    {
        public string Name;
        public string Logistic;
        public string Refx;

        public LogisticException(string cName, string cLogistic, string cRefx) : base(cName + " " + cLogistic + " " + cRefx)
        {
            Name = cName;
            Logistic = cLogistic;
            Refx = cRefx;
        }
    }
}
