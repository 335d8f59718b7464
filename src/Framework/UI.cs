/*
 * BaseAction is the request handler. ProcessRequest calls OnInit, then Process, which sends the
 * posted event to one abstract handler, then Render. Window builds the page from the panels,
 * lookup, form, cells panel and toolbar given to its Add methods, so those calls must come before
 * OnInit and Render. The rendered form carries status and panel values in hidden fields, the
 * script's ZZPost fills the event fields and submits, and XStatus and WebPanels read those fields
 * back on the next request. Captions come from ZZCAPTIONM on each render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    // A panel's action, and the page's handler: web.config maps the panel's .aspx to its class.
    public abstract class BaseAction : IHttpHandler
    {
        public StreamContext Trans;
        public string DbName = "";
        public string ZZEventArgs = "";
        public string ZZVIEW_STATUS_CODE = "";

        /// <summary>
        /// Returning false makes ASP.NET build a new handler for each request, so fields such as
        /// ZZEventArgs are never shared between requests.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext objHttpContext)
        {
            // OnInit runs first because Process reads ZZEventArgs and ZZVIEW_STATUS_CODE, which
            // nothing else in this class sets.
            OnInit(objHttpContext);
            Process();
            // The writer wraps Response.Output, and the Flush below pushes out what Render wrote.
            HtmlTextWriter objTextWriter = new HtmlTextWriter(objHttpContext.Response.Output);
            Render(objTextWriter);
            objTextWriter.Flush();
        }

        // the posted event (ZZEventArgs, "action;code" for a user-defined one) to its handler
        public virtual void Process()
        {
            // An empty event is handled as ACTIVETAB and goes to OnRetrieve.
            string cEvent = ZZEventArgs == "" ? "ACTIVETAB" : ZZEventArgs;
            // SAVE is tested with ADDNEW before the plain SAVE test, so an insert never reaches
            // OnUpdate. The retrieve list is matched with commas on both sides, so only whole
            // names hit: "EV" is not found inside ",PREV," and falls through to OnUserDef.
            if (cEvent == "NEW" || cEvent == "REFRESH") OnDefault();
            else if (cEvent == "SAVE" && ZZVIEW_STATUS_CODE == "ADDNEW") OnAddNew();
            else if (cEvent == "SAVE") OnUpdate();
            else if (cEvent == "DELETE") OnDelete();
            else if (",ACTIVETAB,FIRST,PREV,NEXT,LAST,CANCEL,LOOKUP,PICKUP,EDIT,".Contains("," + cEvent + ",")) OnRetrieve(cEvent);
            else
            {
                // The added ';' means there are always at least two parts. "PRINT" gives
                // OnUserDef("PRINT", ""), and "A;B;C" gives OnUserDef("A", "B"), dropping C.
                string[] cParts = (cEvent + ";").Split(';');
                OnUserDef(cParts[0], cParts[1]);
            }
        }

        public abstract void OnInit(HttpContext objHttpContext);
        public abstract void OnRetrieve(string cDefined_Code);
        public abstract void OnDefault();
        public abstract void OnAddNew();
        public abstract void OnUpdate();
        public abstract void OnDelete();
        public abstract void OnUserDef(string cAction_Code, string cDefined_Code);
        public abstract void Render(HtmlTextWriter objTextWriter);
    }

    // The page: status fields, panel values, toolbar, quick lookup, messages, form and grid in one form.
    public class Window
    {
        /// <summary>
        /// ZZPost clears each element whose data-st attribute lists ADDNEW, but only when moving
        /// into ADDNEW from another status. It then sets the event, status and options fields and
        /// submits. RefreshData posts REFRESH with the current view status only when field n
        /// differs from its default value.
        /// </summary>
        private const string SCRIPT = "function ZZPost(e,s,o){var f=document.forms[0];"
            + "if(s=='ADDNEW'&&f.ZZVIEW_STATUS_CODE.value!=s)for(var i=0;i<f.elements.length;i++){var x=f.elements[i];"
            + "if((','+x.getAttribute('data-st')+',').indexOf(',ADDNEW,')>=0)x.value='';}"
            + "f.ZZEventArgs.value=e;f.ZZEventStatus.value=s;f.ZZEventOpts.value=o||'';f.submit();}"
            + "function RefreshData(u,m,n){var f=document.forms[0];"
            + "if(f[n].value!=f[n].defaultValue)ZZPost('REFRESH',f.ZZVIEW_STATUS_CODE.value,u);}";
        /// <summary>
        /// _Panels, _LookUp and _WebForm are needed by OnInit, and all five fields by Render. Each
        /// stays null until its Add method is called.
        /// </summary>
        private WebPanels _Panels;
        private WebLookup _LookUp;
        private XForm _WebForm;
        private WebCellsPanel _WxfPanel;
        private WebBTNS _ToolBar;
        public StreamContext Trans;
        public string ZZLiveBlock = "";
        public string LOGON_LANG = "";
        public string DbName = "";
        public string UID_CODE = "";
        public string Template = "";
        public string VIEW_STATUS_CODE = "";
        public string VIEW_STAGEU_CODE = "";
        /// <summary>
        /// Render writes each of these values back as a hidden field, so the status goes with every
        /// post.
        /// </summary>
        public XStatus WindowsStatus = new XStatus();
        /// <summary>
        /// Render shows each entry as one message line above the form.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();

        public void AddPanels(WebPanels objPanels) { _Panels = objPanels; }
        public void AddLookUp(WebLookup objLookUp) { _LookUp = objLookUp; }
        public void AddWebForm(XForm objWebForm) { _WebForm = objWebForm; }
        public void AddWxfPanel(WebCellsPanel objWxfPanel) { _WxfPanel = objWxfPanel; }
        public void AddToolBar(WebBTNS objToolBar) { _ToolBar = objToolBar; }

        public void OnInit(HttpContext objHttpContext)
        {
            _Panels.OnInit(objHttpContext.Request);
            _LookUp.OnInit(objHttpContext);
            _WebForm.OnInit(objHttpContext);
        }

        public void Render(HtmlTextWriter objTextWriter)
        {
            // Captions are read again on every render through a new StreamContext, so DbName must
            // be set before Render.
            ZZCaptions objCaptions = new ZZCaptions();
            objCaptions.DbName = DbName;
            objCaptions.LoadCaption();
            // The page posts back to UID_CODE + ".aspx". The onsubmit returning false blocks the
            // browser's own submit, such as on Enter. ZZPost's f.submit() does not fire onsubmit,
            // so posting only happens through it.
            objTextWriter.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + UID_CODE + "</title><script>" + SCRIPT
                + "</script><style>.ZZPointer{background:#dde}.ZZException{color:#b00}</style></head><body><form method=\"post\" action=\""
                + UID_CODE + ".aspx\" onsubmit=\"return false\">");
            foreach (string cName in XStatus.NAMES)
            {
                // IsPostBack is written as "Y" on every page. Every other name echoes
                // WindowsStatus, which gives "" when unset.
                AComponent.Hidden(objTextWriter, cName, cName == "IsPostBack" ? "Y" : WindowsStatus[cName]);
            }
            // Each "PANEL.NAME" value is written back, and WebPanels.OnInit picks it up again on
            // the next post because its name contains a dot.
            foreach (KeyValuePair<string, string> objValue in _Panels.Values.Values)
            {
                AComponent.Hidden(objTextWriter, objValue.Key, objValue.Value);
            }
            _ToolBar.Render(objTextWriter, VIEW_STATUS_CODE);
            _LookUp.Render(objTextWriter);
            foreach (LogisticException objException in Exceptions)
            {
                // A message reads as the caption of "lbl_" + Name, ": ", the caption of Logistic,
                // then Refx in parentheses when not empty, all HTML-encoded. With no captions
                // kept, Name "AR_NO", Logistic "Required" and Refx "" give "lbl_AR_NO: Required".
                objTextWriter.Write("<p class=\"ZZException\">" + AComponent.Encode(objCaptions.Caption(UID_CODE, "lbl_" + objException.Name)
                    + ": " + objCaptions.Caption(UID_CODE, objException.Logistic) + (objException.Refx == "" ? "" : " (" + objException.Refx + ")")) + "</p>");
            }
            _WebForm.Render(objTextWriter, VIEW_STATUS_CODE, Trans);
            _WxfPanel.Render(objTextWriter, objCaptions);
            objTextWriter.Write("</form></body></html>");
        }
    }

    // The status fields that go with every page.
    public class XStatus
    {
        /// <summary>
        /// This order is the order of the hidden fields, and IsPostBack is the one Render fills
        /// itself.
        /// </summary>
        internal static readonly string[] NAMES = { "ZZXUID_CODE", "ZZUSQL_CODE", "ZZEventArgs", "ZZEventOpts", "ZZEventStatus",
            "ZZEventStage", "ZZLiveBlock", "LOGON_LANG", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "IsPostBack" };
        private VContexts _Values = new VContexts();

        public void OnInit(HttpContext objHttpContext)
        {
            // Each name is read through HttpContext.Current, so this only works inside a request.
            foreach (string cName in NAMES) _Values[cName] = ZZGeneral.XRequest(cName);
        }

        public string this[string cName]
        {
            // A name with no value gives "".
            get { return _Values.getValue(cName); }
            set { _Values[cName] = value; }
        }
    }

    // Values per panel ("PANEL.NAME" fields), handed over with the page, so that a header panel passes its key.
    public class WebPanels
    {
        /// <summary>
        /// Keys are "PANEL.NAME" and compared without regard to case.
        /// </summary>
        internal VContexts Values = new VContexts();

        public string this[string cPanel, string cName]
        {
            get { return Values.getValue(cPanel + "." + cName); }
            set { Values[cPanel + "." + cName] = value; }
        }

        public VContexts getVContexts(string cPanel, string cName)
        {
            VContexts objContexts = new VContexts();
            // The stored value is parsed as a query string, so "AR_NO=A1&SERIAL_NO=2" gives two
            // entries. Pieces without '=' land under a null key and are skipped.
            System.Collections.Specialized.NameValueCollection objValues = HttpUtility.ParseQueryString(this[cPanel, cName]);
            foreach (string cKey in objValues.AllKeys.Where(x => x != null)) objContexts[cKey] = objValues[cKey];
            return objContexts;
        }

        public void setValue(string cPanel, string cName, VContexts objContexts)
        {
            // This stores the URL-encoded form from VContexts.ToString, which getVContexts parses
            // back.
            this[cPanel, cName] = objContexts.ToString();
        }

        internal void OnInit(HttpRequest objRequest)
        {
            // Keys come from both the query string and the form. Only keys with a dot after the
            // first character are kept, and each value is re-read through XRequest, so the form
            // wins over the query string for the same key.
            foreach (string cKey in objRequest.QueryString.AllKeys.Concat(objRequest.Form.AllKeys))
            {
                if (cKey != null && cKey.IndexOf('.') > 0) Values[cKey] = ZZGeneral.XRequest(cKey);
            }
        }
    }

    // The panel's tabs: its panel values.
    public class dbTab : BLogic
    {
        public WebPanels Panels;

        public void Create()
        {
            // Panels stays null until Create is called.
            Panels = new WebPanels();
        }
    }

    public class XOption : BLogic
    {
    }

    // Dependencies between the panel's fields: none are kept outside the view.
    public class XDepend : BLogic
    {
        public List<VContexts> Depends = new List<VContexts>();

        public void Process()
        {
        }
    }

    // The panel's user-defined fields (ZZCDFM).
    public class ZZCDF : BLogic
    {
        public List<VContexts> ZZCDFS = new List<VContexts>();

        public void Process()
        {
            // UID_CODE and Trans must be set first. Rows come back ordered by ORDINAL.
            ZZCDFS = Select("SELECT * FROM ZZCDFM WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
        }
    }

    // Captions by panel and label id (ZZCAPTIONM); the label id where none is kept.
    public class ZZCaptions : BLogic
    {
        private VContexts _Captions = new VContexts();
        public string DbName = "";

        public void LoadCaption()
        {
            // LoadCaption opens its own StreamContext from DbName and replaces any Trans already
            // set.
            Trans = new StreamContext(DbName);
            foreach (VContexts objRow in Select("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTIONM"))
            {
                // Keys are "UID_CODE.LABEL_ID", ignoring case, and a later row with the same key
                // overwrites an earlier one.
                _Captions[objRow.getValue("UID_CODE") + "." + objRow.getValue("LABEL_ID")] = objRow.getValue("CAPTION");
            }
        }

        public string Caption(string cUID_CODE, string cLabel_Id)
        {
            string cCaption = _Captions.getValue(cUID_CODE + "." + cLabel_Id);
            // A missing or empty caption falls back to the label id: with nothing stored for
            // "AR.lbl_X", the result is "lbl_X".
            return cCaption == "" ? cLabel_Id : cCaption;
        }
    }

    // The buttons of the ';'-listed sets (ZZBTNSM) of a class that the data status allows.
    public class ZZBTNS : BLogic
    {
        public string BTNS_CODE = "";
        public string BTN_CLASS_CODE = "";
        public string DATA_STATUS_CODE = "";
        public string VIEW_STAGEU_CODE = "";
        public List<VContexts> BTNS = new List<VContexts>();

        public void Process()
        {
            // The ';' list becomes a ',' list for FIND_IN_SET, so "STD;NAV" becomes "STD,NAV".
            // Rows with DATA_CODE '' apply to any data status.
            BTNS = Select("SELECT * FROM ZZBTNSM WHERE FIND_IN_SET(BTNS_CODE, REPLACE(@p0, ';', ',')) AND BTN_CLASS_CODE = @p1"
                + " AND DATA_CODE IN ('', @p2) ORDER BY ORDINAL", BTNS_CODE, BTN_CLASS_CODE, DATA_STATUS_CODE);
        }
    }

    public class dbToolbar : ZZBTNS
    {
        public WebBTNS XWebBTNS
        {
            // Each get builds a new WebBTNS around the same BTNS list, so Process must run first.
            get { return new WebBTNS { BTNS = BTNS }; }
        }
    }

    // The toolbar: each button shown in the view statuses it lists posts its event and the status it leads to.
    public class WebBTNS
    {
        public List<VContexts> BTNS = new List<VContexts>();

        internal void Render(HtmlTextWriter objTextWriter, string cVIEW_STATUS_CODE)
        {
            foreach (VContexts objButton in BTNS.Where(x => AComponent.Lists(x.getValue("STATUS_CODE"), cVIEW_STATUS_CODE)))
            {
                // A click posts EVENT_CODE as the event and EVENT_STATUS as the status for
                // BaseAction.Process. Only the caption is HTML-encoded.
                objTextWriter.Write("<button type=\"button\" onclick=\"ZZPost('" + objButton.getValue("EVENT_CODE") + "','"
                    + objButton.getValue("EVENT_STATUS") + "')\">" + AComponent.Encode(objButton.getValue("CAPTION")) + "</button>");
            }
        }
    }
}
