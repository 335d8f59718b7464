/*
 * Renders a panel's fields as HTML. XForm writes hidden fields as hidden inputs and puts the rest
 * into a table of caption and value cells, in Index order followed by the fields added by right.
 * Each field takes its posted value in OnInit and, at render time, the view status and transaction
 * that XForm hands it; IsEdit compares that view status with STATUS_CODE to choose editable or
 * read-only markup. WebBrowser fills an HTML datalist from a stored query through ZZSQLStatement
 * and ZZQLite, and WebLookup pairs such a list with a WebOption column choice. WebCellsPanel runs
 * a stored query with added where clauses into a Wxf, keys each row by its primary key cells and
 * renders the page holding the current row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    // The panel's fields in the order of their Index, then those shown by right, rows begun by NEW_LINE.
    public class XForm
    {
        /// <summary>
        /// Fields rendered in Index order.
        /// </summary>
        private List<AComponent> _Objects = new List<AComponent>();
        /// <summary>
        /// Fields added by right, rendered after the others in the order they were added, not
        /// sorted.
        /// </summary>
        private List<AComponent> _AuthObjects = new List<AComponent>();
        public List<VContexts> XDepends = new List<VContexts>();
        public string UID_CODE = "";
        public string DbName = "";

        public void AddObject(AComponent objComponent) { _Objects.Add(objComponent); }
        public void AuthObject(AComponent objComponent) { _AuthObjects.Add(objComponent); }
        /// <summary>
        /// Replaces the list rather than appending to it.
        /// </summary>
        public void AddXDepend(List<VContexts> objDepends) { XDepends = objDepends; }

        internal void OnInit(HttpContext objHttpContext)
        {
            // Each field reads its posted value; this runs before Render so posted text is shown
            // again.
            foreach (AComponent objComponent in _Objects.Concat(_AuthObjects)) objComponent.OnInit(objHttpContext);
        }

        internal void Render(HtmlTextWriter objTextWriter, string cVIEW_STATUS_CODE, StreamContext objTrans)
        {
            // Split once: true holds the hidden fields (HIDDEN status or WebHideBox), false the
            // shown ones; both keep the Index order followed by the fields added by right. A key
            // with no fields yields an empty sequence.
            ILookup<bool, AComponent> objParts = _Objects.OrderBy(x => x.Index).Concat(_AuthObjects)
                .ToLookup(x => x.STATUS_CODE == "HIDDEN" || x is WebHideBox);
            // Hidden fields are written before the table and get neither the view status nor
            // Trans.
            foreach (AComponent objComponent in objParts[true]) AComponent.Hidden(objTextWriter, objComponent.Name, objComponent.Text);
            objTextWriter.Write("<table><tr>");
            foreach (AComponent objComponent in objParts[false])
            {
                // Set before each Render, since IsEdit and the pick list read them.
                objComponent.VIEW_STATUS_CODE = cVIEW_STATUS_CODE;
                objComponent.Trans = objTrans;
                // Closes the current row and opens another; if the first shown field has NEW_LINE,
                // an empty row comes before it.
                if (objComponent.NEW_LINE) objTextWriter.Write("</tr><tr>");
                // Compulsory fields get ' *' after the encoded caption.
                objTextWriter.Write("<th>" + AComponent.Encode(objComponent.Caption) + (objComponent.Compulsory ? " *" : "")
                    + "</th><td colspan=\"" + objComponent.COLSPAN + "\">");
                objComponent.Render(objTextWriter);
                objTextWriter.Write("</td>");
            }
            objTextWriter.Write("</tr></table>");
        }
    }

    // A field: a text box, editable where STATUS_CODE lists the view status, hidden where it says HIDDEN.
    public class AComponent
    {
        /// <summary>
        /// Subclasses change it to pick the input type, as WebDateBox does with date.
        /// </summary>
        protected string InputType = "text";
        public string Name = "";
        public string Text = "";
        public string Caption = "";
        public string STATUS_CODE = "";
        public string VIEW_STATUS_CODE = "";
        public string VIEW_STAGEU_CODE = "";
        public string OnBlurEvents = "";
        public string UGET_CODE = "";
        public string DbName = "";
        public int Length;
        public int Height;
        public int Decimal_Point;
        public int COLSPAN = 1;
        public int ROWSPAN = 1;
        public int Index;
        public bool Compulsory;
        public bool NEW_LINE;
        public bool NEW_CELL;
        public bool LINE_REVEAL;
        public WebBrowser Browser;
        public StreamContext Trans;

        internal static string Encode(object objValue)
        {
            return HttpUtility.HtmlEncode(Convert.ToString(objValue, CultureInfo.InvariantCulture));
        }

        internal static void Hidden(HtmlTextWriter objTextWriter, string cName, string cValue)
        {
            objTextWriter.Write("<input type=\"hidden\" name=\"" + Encode(cName) + "\" value=\"" + Encode(cValue) + "\">");
        }

        // an empty view status is the first one, VIEW
        internal static bool Lists(string cSTATUS_CODE, string cVIEW_STATUS_CODE)
        {
            // Wrapping both in commas makes only whole list items match. STATUS_CODE VIEW,EDIT
            // with an empty view status tests ',VIEW,EDIT,' for ',VIEW,' and is true; view status
            // EDI finds no ',EDI,' and is false.
            return ("," + cSTATUS_CODE + ",").Contains("," + (cVIEW_STATUS_CODE == "" ? "VIEW" : cVIEW_STATUS_CODE) + ",");
        }

        protected bool IsEdit
        {
            get { return Lists(STATUS_CODE, VIEW_STATUS_CODE); }
        }

        protected string Attributes
        {
            get
            {
                // A field not editable in the view status gets readonly and no onblur; an editable
                // one gets onblur only where OnBlurEvents is set, encoded for the attribute.
                return " name=\"" + Name + "\" data-st=\"" + STATUS_CODE + "\"" + (!IsEdit ? " readonly"
                    : OnBlurEvents == "" ? "" : " onblur=\"" + Encode(OnBlurEvents) + "\"");
            }
        }

        public virtual void OnInit(HttpContext objHttpContext)
        {
            // Reads the value posted under Name through ZZGeneral.XRequest, replacing any Text set
            // earlier.
            Text = ZZGeneral.XRequest(Name);
        }

        public virtual void Render(HtmlTextWriter objTextWriter)
        {
            // A pick list is offered only while the field is editable and has a Browser; the list
            // attribute links the input to a datalist whose id is Name plus _list.
            bool isList = IsEdit && Browser != null;
            objTextWriter.Write("<input type=\"" + InputType + "\"" + Attributes + " size=\"" + Length + "\" value=\"" + Encode(Text) + "\""
                + (isList ? " list=\"" + Name + "_list\">" : ">"));
            // Browser queries through the Trans that XForm set, so a field rendered outside XForm
            // needs Trans set first.
            if (isList) Browser.RenderList(objTextWriter, Name + "_list", Trans);
        }
    }

    public class WebTextBox : AComponent
    {
    }

    public class WebDigitBox : AComponent
    {
    }

    public class WebFloatBox : AComponent
    {
        public override void Render(HtmlTextWriter objTextWriter)
        {
            // Text is rewritten with Decimal_Point places in invariant culture: a value read as
            // 3.14159 with Decimal_Point 2 becomes 3.14. Empty text is left empty.
            if (Text != "") Text = new XConvert().ToDecimal(Text).ToString("F" + Decimal_Point, CultureInfo.InvariantCulture);
            base.Render(objTextWriter);
        }
    }

    public class WebDateBox : AComponent
    {
        public WebDateBox()
        {
            InputType = "date";
        }
    }

    public class WebMemoBox : AComponent
    {
        public override void Render(HtmlTextWriter objTextWriter)
        {
            // A Height of 0 or less still gives one row.
            objTextWriter.Write("<textarea" + Attributes + " cols=\"" + Length + "\" rows=\"" + Math.Max(Height, 1) + "\">" + Encode(Text) + "</textarea>");
        }
    }

    public class WebCheckBox : AComponent
    {
        public override void Render(HtmlTextWriter objTextWriter)
        {
            // Checked only for exactly Y. A read-only box is also disabled, and browsers post no
            // value for a disabled or unchecked box.
            objTextWriter.Write("<input type=\"checkbox\"" + Attributes + " value=\"Y\"" + (Text == "Y" ? " checked" : "")
                + (IsEdit ? "" : " disabled") + ">");
        }
    }

    // A value shown, not posted.
    public class WebCaption : AComponent
    {
        /// <summary>
        /// Left empty so the shown Text is not replaced by a posted value, as a caption posts none.
        /// </summary>
        public override void OnInit(HttpContext objHttpContext)
        {
        }

        public override void Render(HtmlTextWriter objTextWriter)
        {
            // Name becomes the element id, not a form name.
            objTextWriter.Write("<span id=\"" + Name + "\">" + Encode(Text) + "</span>");
        }
    }

    /// <summary>
    /// Has no markup of its own: XForm writes it as a hidden input.
    /// </summary>
    public class WebHideBox : AComponent
    {
    }

    // The pick list of a stored query (UGET_CODE): the values of its ACTIVE_FIELD, or of its first column.
    public class WebBrowser : AComponent
    {
        public string Data_Viewer = "";
        /// <summary>
        /// Table.Column of the stored query whose value goes into each option; an empty or unknown
        /// name falls back to the first column.
        /// </summary>
        public string ACTIVE_FIELD = "";

        internal void RenderList(HtmlTextWriter objTextWriter, string cId, StreamContext objTrans)
        {
            // Builds the stored query anew on each render with no where clauses, so no parameters
            // are needed.
            ZZSQLStatement objStatement = new ZZSQLStatement();
            objStatement.Trans = objTrans;
            objStatement.Process(UGET_CODE);
            objStatement.oZZQLite.Make();
            // FindIndex gives -1 where no mapping's Name matches, which Math.Max turns into 0.
            int nActive = Math.Max(0, objStatement.oZZQLite.AttributeMappings.FindIndex(x => x.Name == ACTIVE_FIELD));
            QueryRows objRows = new QueryRows(objTrans);
            objRows.CommandText = objStatement.oZZQLite.SQLStatement;
            objRows.Open();
            objTextWriter.Write("<datalist id=\"" + cId + "\">");
            for (; !objRows.EOF; objRows.MoveNext())
            {
                // Each option's label is every column of the row, encoded and joined by spaces.
                string cLabel = string.Join(" ", objStatement.oZZQLite.AttributeMappings.Select((x, i) => Encode(objRows[i])));
                objTextWriter.Write("<option value=\"" + Encode(objRows[nActive]) + "\">" + cLabel + "</option>");
            }
            objTextWriter.Write("</datalist>");
            // Close drops the rows held by QueryRows.
            objRows.Close();
        }
    }

    // The column choice of the quick lookup.
    public class WebOption : AComponent
    {
        /// <summary>
        /// Value and caption pairs, in the order added.
        /// </summary>
        private List<KeyValuePair<string, string>> _Items = new List<KeyValuePair<string, string>>();

        public void Add(string cValue, string cCaption)
        {
            _Items.Add(new KeyValuePair<string, string>(cValue, cCaption));
        }

        public override void Render(HtmlTextWriter objTextWriter)
        {
            if (STATUS_CODE == "HIDDEN")
            {
                // A hidden choice posts the current Text, or the first item's key where Text is
                // empty, so at least one item must have been added.
                Hidden(objTextWriter, Name, Text == "" ? _Items[0].Key : Text);
                return;
            }
            objTextWriter.Write("<select name=\"" + Name + "\">");
            foreach (KeyValuePair<string, string> objItem in _Items)
            {
                // The item whose key equals Text is preselected; with no match the browser shows
                // the first item.
                objTextWriter.Write("<option value=\"" + Encode(objItem.Key) + "\"" + (objItem.Key == Text ? " selected" : "") + ">"
                    + Encode(objItem.Value) + "</option>");
            }
            objTextWriter.Write("</select>");
        }
    }

    // The quick lookup: its column choice and its text, with the pick list of its stored query.
    public class WebLookup : AComponent
    {
        /// <summary>
        /// Must be set before OnInit and Render, which both use it.
        /// </summary>
        public WebOption XWebOption;

        public WebLookup()
        {
            // Fixed name under which the lookup text is posted and read back; STATUS_CODE VIEW
            // makes the field editable in the VIEW status, which an empty view status also
            // selects.
            Name = "Txt_Quick_Data";
            STATUS_CODE = "VIEW";
            Length = 20;
            Browser = new WebBrowser();
        }

        public override void OnInit(HttpContext objHttpContext)
        {
            // Reads the lookup text, then the column choice, from the post.
            base.OnInit(objHttpContext);
            XWebOption.OnInit(objHttpContext);
        }

        public override void Render(HtmlTextWriter objTextWriter)
        {
            XWebOption.Render(objTextWriter);
            // The Browser takes the lookup's stored query before base.Render asks it for the
            // datalist.
            Browser.UGET_CODE = UGET_CODE;
            base.Render(objTextWriter);
        }
    }

    // The grid of a stored query (USQL_CODE) with its where clauses: the page of PageSize rows that holds
    // the current row (Pointer_Value); a click on a row posts PICKUP with the row's PK_DATA.
    public class WebCellsPanel : AComponent
    {
        /// <summary>
        /// Where clauses are kept as actions because the ZZQLite they go into is built only in
        /// Process; each Process applies all of them again.
        /// </summary>
        private List<Action<ZZQLite>> _Clauses = new List<Action<ZZQLite>>();
        private Wxf _Wxf = new Wxf();
        public string ZZMUKI_EDITION = "";
        public string UID_CODE = "";
        public string USQL_CODE = "";
        public string ZZEventArgs = "";
        /// <summary>
        /// PK_DATA of the current row; it picks which page Render shows and which row gets the
        /// ZZPointer class.
        /// </summary>
        public string Pointer_Value = "";
        public bool IsRender;
        public bool WxfLook_Up;
        /// <summary>
        /// Rows per page; Render divides by it, so it must be above 0.
        /// </summary>
        public int PageSize;
        public VContexts VIEW_STATUS = new VContexts();

        public void AddSimpleWhereClause(string cTable, string cColumn, string cValue)
        {
            _Clauses.Add(x => x.AddSimpleWhereClause(cTable, cColumn, cValue));
        }

        public void AddXWhereClause(string cKind, string cColumns, string cValue)
        {
            _Clauses.Add(x => x.AddXWhereClause(cKind, cColumns, cValue));
        }

        public void Process()
        {
            ZZSQLStatement objStatement = new ZZSQLStatement();
            objStatement.Trans = Trans;
            // Restrict stays 0 here, so all rows are loaded and paging is done in Render.
            objStatement.Process(USQL_CODE);
            ZZQLite objZZQLite = objStatement.oZZQLite;
            // Clauses run in the order they were added, which sets their parameter numbers.
            _Clauses.ForEach(x => x(objZZQLite));
            objZZQLite.Make();
            QueryRows objRows = new QueryRows(Trans);
            objRows.CommandText = objZZQLite.SQLStatement;
            objRows.Parameters = objZZQLite.Parameters;
            objRows.Open();
            ZZCOLUMN objColumn = new ZZCOLUMN();
            objColumn.Trans = Trans;
            _Wxf.XDeclareStart();
            // Columns are declared in query order, the same order in which each row's cells are
            // read by index below.
            objZZQLite.AttributeMappings.ForEach(_Wxf.XDeclare);
            _Wxf.XDeclareFinal();
            for (; !objRows.EOF; objRows.MoveNext())
            {
                _Wxf.AddNew();
                List<string> cKeys = new List<string>();
                for (int i = 0; i < objZZQLite.AttributeMappings.Count; i++)
                {
                    AttributeMapping objMapping = objZZQLite.AttributeMappings[i];
                    _Wxf[objMapping.Name] = objRows[i];
                    // A cell counts as a key when its column is in the primary key of the table
                    // named in its mapping.
                    objColumn.getDefault(objMapping.TableName, objMapping.ColumnName);
                    // Each key cell becomes ColumnName=value passed through
                    // ZZGeneral.Base64Encoder. For key columns ORDER_NO and LINE_NO the row key is
                    // encoded ORDER_NO=5, a '|', then encoded LINE_NO=2.
                    if (objColumn.PK_COLUMN_BIT) cKeys.Add(ZZGeneral.Base64Encoder(objMapping.ColumnName + "=" + objRows[i]));
                }
                // A row with no key column gets an empty PK_DATA.
                _Wxf.PK_DATA = string.Join("|", cKeys);
                _Wxf.Update();
            }
            objRows.Close();
        }

        internal void Render(HtmlTextWriter objTextWriter, ZZCaptions objCaptions)
        {
            // Nothing is written unless IsRender is set.
            if (!IsRender) return;
            // A Pointer_Value that matches no row points at the first row, so the first page is
            // shown.
            int nPointer = Math.Max(0, _Wxf.Rows.FindIndex(x => (string)x["PK_DATA"] == Pointer_Value));
            objTextWriter.Write("<table id=\"" + Name + "\" border=\"1\"><tr>");
            foreach (AttributeMapping objMapping in _Wxf.Columns)
            {
                // Headers come from ZZCaptions under lbl_ plus the column name for the panel's
                // UID_CODE, so same-named columns of two tables share a caption.
                objTextWriter.Write("<th>" + Encode(objCaptions.Caption(UID_CODE, "lbl_" + objMapping.ColumnName)) + "</th>");
            }
            // The page start rounds the pointer's index down to a multiple of PageSize: PageSize
            // 10 with the pointer at row 23 gives Skip(20).Take(10), rows 20 to 29.
            foreach (Dictionary<string, object> objRow in _Wxf.Rows.Skip(nPointer / PageSize * PageSize).Take(PageSize))
            {
                // Each row begins by closing the previous tr, and the first one closes the header
                // row. A click posts PICKUP in VIEW status with the row's PK_DATA.
                objTextWriter.Write("</tr><tr onclick=\"ZZPost('PICKUP','VIEW','" + objRow["PK_DATA"] + "')\""
                    + ((string)objRow["PK_DATA"] == Pointer_Value ? " class=\"ZZPointer\">" : ">"));
                foreach (AttributeMapping objMapping in _Wxf.Columns) objTextWriter.Write("<td>" + Encode(objRow[objMapping.Name]) + "</td>");
            }
            objTextWriter.Write("</tr></table>");
        }
    }
}
