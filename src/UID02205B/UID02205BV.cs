/*
 * Builds and renders a web page for one detail record, using a form of fixed and user-defined
 * fields plus a paged grid of related rows. OnInit must run first: it reads status values for the
 * request, opens the shared StreamContext on the configured database, lays out every control on
 * oXForm and registers the form, lookup and grid on oWindow. setValue copies control text into the
 * entity and getValue copies entity values back into the controls and the panel store. Render then
 * builds the toolbar, filters the grid by the AR_NO stored under the "UID02205A" panel and by any
 * quick lookup, and writes the window to the HTML writer.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Business;
namespace Ixlelin.UserPanel {
	public class UID02205BV {
		private const string ZFILE_NAME = "UID02205BV";
		private const string IXLELIN_EDITION = "MIN";

		/// <summary>
		/// Created in OnInit and used by nothing else, so it stays null until OnInit runs.
		/// </summary>
		XForm oXForm;
		/// <summary>
		/// One StreamContext shared by the converter, permissions, tab, window, lookup, options,
		/// dependency and grid objects, so all their database work goes through the same context.
		/// </summary>
		StreamContext Trans;

		/// <summary>
		/// Replaced in OnInit by the panels that dbTab creates, so anything written to this first
		/// instance before OnInit is lost.
		/// </summary>
		WebPanels objWebPanels = new WebPanels();

		XEventArgs objXEventArgs = new XEventArgs();
		ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		/// <summary>
		/// Keyed string store for the request's status; OnInit loads it from the HTTP context and
		/// Render writes the view status and stage back into it before handing it to the window.
		/// </summary>
		XStatus _STATUS_DATA = new XStatus();
		WebLookup _WebLookup = new WebLookup();
		WebOption _WebOption = new WebOption();
		Window oWindow = new Window();
		WebBTNS objWebBTNS = new WebBTNS();
		WebCellsPanel _WebCellsPanel = new WebCellsPanel();
		/// <summary>
		/// These captions are filled by getValue every time, but OnInit adds them to the form only
		/// when the logged-on user has the SECURITY_CODE access right.
		/// </summary>
		WebCaption objARVDTLM_USECURITY_CODE1 = new WebCaption();
		WebCaption objARVDTLM_USECURITY_CODE2 = new WebCaption();
		WebCaption objARVDTLM_USECURITY_CODE3 = new WebCaption();
		WebCaption objARVDTLM_USECURITY_CODE4 = new WebCaption();
		WebCaption objARVDTLM_USECURITY_CODE5 = new WebCaption();
		WebCaption objARVDTLM_USECURITY_CODE6 = new WebCaption();
		WebCaption objARVDTLM_UZADD_DATE = new WebCaption();
		WebCaption objARVDTLM_UZADD_USER = new WebCaption();
		WebCaption objARVDTLM_UZCHG_DATE = new WebCaption();
		WebCaption objARVDTLM_UZCHG_USER = new WebCaption();
		WebCaption objARVDTLM_USECURITY_RIGHT = new WebCaption();
		WebCaption objARVDTLM_USTAGE_CODE = new WebCaption();
		/// <summary>
		/// Hidden box that OnInit always adds at index 102002, placing it just after AR_NO (102000)
		/// in the form order.
		/// </summary>
		WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
		WebCaption objARVDTLM_XUID_CODE = new WebCaption();
		/// <summary>
		/// Holds each control generated from the user-defined field rows, in the order ZZCDFS
		/// yields them.
		/// </summary>
		List<AComponent> _ZZCDFElect = new List<AComponent>();
		/// <summary>
		/// Handed to the window in Render, so any exception added here before Render reaches the
		/// rendered page.
		/// </summary>
		public List<LogisticException> Exceptions = new List<LogisticException>();

		string _ATVT_CODE = "";
		/// <summary>
		/// OnInit sets this again to the same code, so the field value holds even if it is changed
		/// after construction.
		/// </summary>
		string UID_CODE = "UID02205B";
		string _DbName = "";
		/// <summary>
		/// Default status exposed through DATA_STATUS_CODE; the toolbar and button sets in Render
		/// read the entity's DATA_STATUS_CODE instead, not this field.
		/// </summary>
		string _DATA_STATUS_CODE = "NONE";
		string _LOGON_LANG = "";
		string _ZZLiveBlock = "";
		string _ZZEventOpts = "";
		string _ZZVIEW_STATUS_CODE = "";
		string _ZZVIEW_STAGEU_CODE = "";
		string _ZZEventStatus = "";
		string _ZZEventStage = "";
		string _ZZEventArgs = "";
		string _ZZLOGON_ID = "";
		XConvert _Convert = new XConvert();
		ZZCaptions _Captions = new ZZCaptions();
		/// <summary>
		/// Record that setValue fills, getValue reads and Render uses for button status and the
		/// grid pointer; the Entity property can replace it.
		/// </summary>
		UID02205BE _UID02205BEntity = new UID02205BE();
		WebTextBox objARVDTLM_AR_NO = new WebTextBox();
		WebDigitBox objARVDTLM_SERIAL_NO = new WebDigitBox();
		WebTextBox objARVDTLM_AR_DT = new WebTextBox();
		WebTextBox objARVDTLM_CCY_CODE = new WebTextBox();
		WebBrowser objARVDTLM_CCY_CODEBrw = new WebBrowser();
		WebFloatBox objARVDTLM_XCHG_RATE = new WebFloatBox();
		WebTextBox objARVDTLM_ACC_CODE = new WebTextBox();
		WebBrowser objARVDTLM_ACC_CODEBrw = new WebBrowser();
		WebTextBox objVARIABLE_ACC_NAME01 = new WebTextBox();
		WebTextBox objARVDTLM_SIGN_CODE = new WebTextBox();
		WebFloatBox objARVDTLM_AR_CCY_AMT = new WebFloatBox();
		WebFloatBox objARVDTLM_AR_DET_AMT = new WebFloatBox();
		WebMemoBox objARVDTLM_AR_RMKS = new WebMemoBox();
		WebFloatBox objVARIABLE_AR_DR_AMT = new WebFloatBox();
		WebFloatBox objVARIABLE_AR_CR_AMT = new WebFloatBox();
		WebFloatBox objVARIABLE_DIFF_DET_AMT = new WebFloatBox();
		public UID02205BV() {
		}

		/// <summary>
		/// Moves the posted control text into the entity, converting each value with _Convert
		/// (whole number for SERIAL_NO, decimal for rates and amounts, string for the rest).
		/// </summary>
		public void setValue() {
			_UID02205BEntity.AR_NO = _Convert.ToString(objARVDTLM_AR_NO.Text);
			_UID02205BEntity.SERIAL_NO = _Convert.ToInt(objARVDTLM_SERIAL_NO.Text);
			_UID02205BEntity.AR_DT = _Convert.ToString(objARVDTLM_AR_DT.Text);
			// Only when the IsPostBack status is empty, that is on a first request, a non-empty
			// lnk_ARVDTLM_AR_DT request value replaces the date just read from the text box; on
			// postbacks the text box value stands.
			if (_STATUS_DATA["IsPostBack"] == "") {
				if (ZZGeneral.XRequest("lnk_ARVDTLM_AR_DT") != "") {
					_UID02205BEntity.AR_DT = ZZGeneral.XRequest("lnk_ARVDTLM_AR_DT");
				}
			}
			_UID02205BEntity.CCY_CODE = _Convert.ToString(objARVDTLM_CCY_CODE.Text);
			_UID02205BEntity.XCHG_RATE = _Convert.ToDecimal(objARVDTLM_XCHG_RATE.Text);
			_UID02205BEntity.ACC_CODE = _Convert.ToString(objARVDTLM_ACC_CODE.Text);
			_UID02205BEntity.ACC_NAME01 = _Convert.ToString(objVARIABLE_ACC_NAME01.Text);
			_UID02205BEntity.SIGN_CODE = _Convert.ToString(objARVDTLM_SIGN_CODE.Text);
			_UID02205BEntity.AR_CCY_AMT = _Convert.ToDecimal(objARVDTLM_AR_CCY_AMT.Text);
			_UID02205BEntity.AR_DET_AMT = _Convert.ToDecimal(objARVDTLM_AR_DET_AMT.Text);
			_UID02205BEntity.AR_RMKS = _Convert.ToString(objARVDTLM_AR_RMKS.Text);
			_UID02205BEntity.AR_DR_AMT = _Convert.ToDecimal(objVARIABLE_AR_DR_AMT.Text);
			_UID02205BEntity.AR_CR_AMT = _Convert.ToDecimal(objVARIABLE_AR_CR_AMT.Text);
			_UID02205BEntity.DIFF_DET_AMT = _Convert.ToDecimal(objVARIABLE_DIFF_DET_AMT.Text);
		}

		/// <summary>
		/// Copies entity values back into the controls, the reverse of setValue, and also publishes
		/// AR_NO and AR_DT under the "UID02205B" panel so other panels can read them.
		/// </summary>
		public void getValue() {
			objWebPanels["UID02205B", "XAR_NO"] = _Convert.ToString(_UID02205BEntity.AR_NO);
			objWebPanels["UID02205B", "XAR_DT"] = _Convert.ToString(_UID02205BEntity.AR_DT);
			objARVDTLM_AR_NO.Text = _Convert.ToString(_UID02205BEntity.AR_NO);
			objARVDTLM_SERIAL_NO.Text = _Convert.ToString(_UID02205BEntity.SERIAL_NO);
			objARVDTLM_AR_DT.Text = _Convert.ToString(_UID02205BEntity.AR_DT);
			objARVDTLM_CCY_CODE.Text = _Convert.ToString(_UID02205BEntity.CCY_CODE);
			objARVDTLM_XCHG_RATE.Text = _Convert.ToString(_UID02205BEntity.XCHG_RATE);
			objARVDTLM_ACC_CODE.Text = _Convert.ToString(_UID02205BEntity.ACC_CODE);
			objVARIABLE_ACC_NAME01.Text = _Convert.ToString(_UID02205BEntity.ACC_NAME01);
			objARVDTLM_SIGN_CODE.Text = _Convert.ToString(_UID02205BEntity.SIGN_CODE);
			objARVDTLM_AR_CCY_AMT.Text = _Convert.ToString(_UID02205BEntity.AR_CCY_AMT);
			objARVDTLM_AR_DET_AMT.Text = _Convert.ToString(_UID02205BEntity.AR_DET_AMT);
			objARVDTLM_AR_RMKS.Text = _Convert.ToString(_UID02205BEntity.AR_RMKS);
			objVARIABLE_AR_DR_AMT.Text = _Convert.ToString(_UID02205BEntity.AR_DR_AMT);
			objVARIABLE_AR_CR_AMT.Text = _Convert.ToString(_UID02205BEntity.AR_CR_AMT);
			objVARIABLE_DIFF_DET_AMT.Text = _Convert.ToString(_UID02205BEntity.DIFF_DET_AMT);
			// The security and audit captions take the entity values directly, without _Convert,
			// unlike the editable fields above.
			objARVDTLM_USECURITY_CODE1.Text = _UID02205BEntity.USECURITY_CODE1;
			objARVDTLM_USECURITY_CODE2.Text = _UID02205BEntity.USECURITY_CODE2;
			objARVDTLM_USECURITY_CODE3.Text = _UID02205BEntity.USECURITY_CODE3;
			objARVDTLM_USECURITY_CODE4.Text = _UID02205BEntity.USECURITY_CODE4;
			objARVDTLM_USECURITY_CODE5.Text = _UID02205BEntity.USECURITY_CODE5;
			objARVDTLM_USECURITY_CODE6.Text = _UID02205BEntity.USECURITY_CODE6;
			objARVDTLM_USECURITY_RIGHT.Text = _UID02205BEntity.USECURITY_RIGHT.ToString();
			objARVDTLM_UZADD_DATE.Text = _UID02205BEntity.UZADD_DATE;
			objARVDTLM_UZADD_USER.Text = _UID02205BEntity.UZADD_USER;
			objARVDTLM_UZCHG_DATE.Text = _UID02205BEntity.UZCHG_DATE;
			objARVDTLM_UZCHG_USER.Text = _UID02205BEntity.UZCHG_USER;
		}

		/// <summary>
		/// Order matters: DbName must be set before the StreamContext is opened, and _STATUS_DATA
		/// must be loaded before any of its keys are read into the properties below.
		/// </summary>
		public void OnInit(HttpContext objHttpContext) {
			UID_CODE = "UID02205B";
			DbName = ZZGeneral.DbName();
			_STATUS_DATA.OnInit(objHttpContext);
			// Records this screen's code and its query code in the status store so later steps
			// that read the status can find them.
			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
			_STATUS_DATA["ZZUSQL_CODE"] = "QID02205B";
			ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
			ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
			LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
			ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
			ZZEventStage = _STATUS_DATA["ZZEventStage"];
			ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
			ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
			ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
			// The context opened here is then handed to every collaborator set up below.
			Trans = new StreamContext(DbName);
			ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
			// The logon id always comes from the live block named in the status data; the logon
			// language is taken from it only when the status data left LOGON_LANG empty.
			XLiveManagement _LiveManagement = XLiveManagement.getInstance();
			_LiveManagement.DbName = DbName;
			ZZLOGON_ID = _LiveManagement[ZZLiveBlock].getValue("LOGON_ID");
			if (LOGON_LANG == "") LOGON_LANG = _LiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;
			_Captions = new ZZCaptions();
			_Captions.DbName = DbName;
			_DocsPermission.Trans = Trans;
			dbTab _dbTab = new dbTab();
			_dbTab.UID_CODE = UID_CODE;
			_dbTab.Trans = Trans;
			// Create must run before Panels is read; from here on objWebPanels is the tab's panel
			// set and the window shares it.
			_dbTab.Create();
			objWebPanels = _dbTab.Panels;
			oWindow.AddPanels(objWebPanels);
			oWindow.Trans = Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;
			ZZSetting _ZZSetting = new ZZSetting();
			_ZZSetting.Trans = Trans;
			_Captions.LoadCaption();
			// The quick-search option list starts in VIEW status; every Add below pairs a column
			// key with its caption.
			_WebOption.Name = "Txt_Quick_Field";
			_WebOption.STATUS_CODE = "VIEW";
			_WebOption.VIEW_STATUS_CODE = "VIEW";

			// Reads the ZZLOOKUP_ANY_COLUMN setting with "YES" as the default; when true, an
			// any-column entry is added first and the option status is switched to HIDDEN.
			bool isZZLOOKUP_ANY_COLUMN = _ZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
			if (isZZLOOKUP_ANY_COLUMN) {
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
				_WebOption.STATUS_CODE = "HIDDEN";
				_WebOption.VIEW_STAGEU_CODE = "HIDDEN";
			}
			// These six column keys are the same ones Render joins into the any-column list, so
			// adding a searchable column means updating both places.
			_WebOption.Add("ARVDTLM.AR_NO", _Captions.Caption(UID_CODE, "lbl_AR_NO"));
			_WebOption.Add("ARVDTLM.AR_DT", _Captions.Caption(UID_CODE, "lbl_AR_DT"));
			_WebOption.Add("ARVDTLM.CCY_CODE", _Captions.Caption(UID_CODE, "lbl_CCY_CODE"));
			_WebOption.Add("ARVDTLM.ACC_CODE", _Captions.Caption(UID_CODE, "lbl_ACC_CODE"));
			_WebOption.Add("ARVDTLM.SIGN_CODE", _Captions.Caption(UID_CODE, "lbl_SIGN_CODE"));
			_WebOption.Add("ARVDTLM.AR_RMKS", _Captions.Caption(UID_CODE, "lbl_AR_RMKS"));
			// The lookup gets the option list and is registered on the window; its text together
			// with the option text drives the filter built in Render.
			_WebLookup.UGET_CODE = "QDD02205B";
			_WebLookup.Trans = Trans;
			_WebLookup.DbName = DbName;
			_WebLookup.XWebOption = _WebOption;
			oWindow.AddLookUp(_WebLookup);
			XOption _XOption = new XOption();
			_XOption.UID_CODE = UID_CODE;
			_XOption.Trans = Trans;
			XDepend _XDepend = new XDepend();
			_XDepend.UID_CODE = UID_CODE;
			_XDepend.Trans = Trans;
			ZZCDF _ZZCDF = new ZZCDF();
			_ZZCDF.UID_CODE = UID_CODE;
			_ZZCDF.Trans = Trans;
			oXForm = new XForm();
			oXForm.UID_CODE = UID_CODE;
			oXForm.DbName = DbName;
			// Every fixed control follows one pattern: set name, length, decimals, status list,
			// compulsory flag and caption, set the layout flags and Index, then add to the form.
			// Index values rise in steps of 1000 from 102000 and jump to 119000 for the remarks
			// field.
			objARVDTLM_AR_NO.Name = "Txt_ARVDTLM_AR_NO";
			objARVDTLM_AR_NO.OnBlurEvents = "";
			objARVDTLM_AR_NO.Length = 12;
			objARVDTLM_AR_NO.Height = 0;
			objARVDTLM_AR_NO.Decimal_Point = 0;
			objARVDTLM_AR_NO.STATUS_CODE = "";
			objARVDTLM_AR_NO.Compulsory = true;
			objARVDTLM_AR_NO.Caption = _Captions.Caption(UID_CODE, "lbl_AR_NO");
			objARVDTLM_AR_NO.COLSPAN = 1;
			objARVDTLM_AR_NO.ROWSPAN = 1;
			objARVDTLM_AR_NO.Index = 102000;
			objARVDTLM_AR_NO.NEW_LINE = true;
			objARVDTLM_AR_NO.NEW_CELL = true;
			objARVDTLM_AR_NO.LINE_REVEAL = false;
			oXForm.AddObject(objARVDTLM_AR_NO);
			objARVDTLM_SERIAL_NO.Name = "Txt_ARVDTLM_SERIAL_NO";
			objARVDTLM_SERIAL_NO.OnBlurEvents = "";
			objARVDTLM_SERIAL_NO.Length = 10;
			objARVDTLM_SERIAL_NO.Height = 0;
			objARVDTLM_SERIAL_NO.Decimal_Point = 0;
			objARVDTLM_SERIAL_NO.STATUS_CODE = "";
			objARVDTLM_SERIAL_NO.Compulsory = false;
			objARVDTLM_SERIAL_NO.Caption = _Captions.Caption(UID_CODE, "lbl_SERIAL_NO");
			objARVDTLM_SERIAL_NO.COLSPAN = 1;
			objARVDTLM_SERIAL_NO.ROWSPAN = 1;
			objARVDTLM_SERIAL_NO.Index = 103000;
			objARVDTLM_SERIAL_NO.NEW_LINE = false;
			objARVDTLM_SERIAL_NO.NEW_CELL = true;
			objARVDTLM_SERIAL_NO.LINE_REVEAL = false;
			oXForm.AddObject(objARVDTLM_SERIAL_NO);
			objARVDTLM_AR_DT.Name = "Txt_ARVDTLM_AR_DT";
			objARVDTLM_AR_DT.OnBlurEvents = "";
			objARVDTLM_AR_DT.Length = 12;
			objARVDTLM_AR_DT.Height = 0;
			objARVDTLM_AR_DT.Decimal_Point = 0;
			// AR_DT is added to the form but marked HIDDEN, so its value travels with the form
			// while setValue may still override it from the request on a first load.
			objARVDTLM_AR_DT.STATUS_CODE = "HIDDEN";
			objARVDTLM_AR_DT.Compulsory = false;
			objARVDTLM_AR_DT.Caption = _Captions.Caption(UID_CODE, "lbl_AR_DT");
			objARVDTLM_AR_DT.COLSPAN = 1;
			objARVDTLM_AR_DT.ROWSPAN = 1;
			objARVDTLM_AR_DT.Index = 104000;
			objARVDTLM_AR_DT.NEW_LINE = true;
			objARVDTLM_AR_DT.NEW_CELL = true;
			objARVDTLM_AR_DT.LINE_REVEAL = false;
			oXForm.AddObject(objARVDTLM_AR_DT);
			objARVDTLM_CCY_CODE.Name = "Txt_ARVDTLM_CCY_CODE";
			objARVDTLM_CCY_CODE.OnBlurEvents = "";
			objARVDTLM_CCY_CODE.Length = 3;
			objARVDTLM_CCY_CODE.Height = 0;
			objARVDTLM_CCY_CODE.Decimal_Point = 0;
			// A comma-separated list of statuses; CCY_CODE, XCHG_RATE, ACC_CODE, SIGN_CODE,
			// AR_CCY_AMT and AR_RMKS carry this list, while the grid totals and ACC_NAME01 use an
			// empty status.
			objARVDTLM_CCY_CODE.STATUS_CODE = "ADDNEW,UPDATE";
			objARVDTLM_CCY_CODE.Compulsory = true;
			objARVDTLM_CCY_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_CCY_CODE");
			objARVDTLM_CCY_CODE.COLSPAN = 1;
			objARVDTLM_CCY_CODE.ROWSPAN = 1;
			objARVDTLM_CCY_CODE.Index = 105000;
			objARVDTLM_CCY_CODE.NEW_LINE = true;
			objARVDTLM_CCY_CODE.NEW_CELL = true;
			objARVDTLM_CCY_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objARVDTLM_CCY_CODE);
			// The browser is attached after AddObject, so the form holds the control object itself
			// and sees the browser, the later blur handler and UGET_CODE set on it.
			objARVDTLM_CCY_CODE.Browser = objARVDTLM_CCY_CODEBrw;
			objARVDTLM_CCY_CODEBrw.UGET_CODE = "UGET0083A";
			objARVDTLM_CCY_CODEBrw.Data_Viewer = "";
			objARVDTLM_CCY_CODEBrw.ACTIVE_FIELD = "CCYRTBM.CCY_CODE";
			objARVDTLM_CCY_CODE.OnBlurEvents = "RefreshData('UGET0083A','XREF','Txt_ARVDTLM_CCY_CODE');";
			// This assignment replaces the XREF handler set one line above, so the blur handler
			// left on CCY_CODE is the VIEW refresh; ACC_CODE follows the same pattern below.
			objARVDTLM_CCY_CODE.OnBlurEvents = "RefreshData('UGET0083A','VIEW','Txt_ARVDTLM_CCY_CODE');";
			objARVDTLM_CCY_CODE.UGET_CODE = "UGET0083A";
			objARVDTLM_XCHG_RATE.Name = "Txt_ARVDTLM_XCHG_RATE";
			objARVDTLM_XCHG_RATE.OnBlurEvents = "";
			objARVDTLM_XCHG_RATE.Length = 18;
			objARVDTLM_XCHG_RATE.Height = 0;
			// The exchange rate keeps five decimals, while the amount fields below keep two.
			objARVDTLM_XCHG_RATE.Decimal_Point = 5;
			objARVDTLM_XCHG_RATE.STATUS_CODE = "ADDNEW,UPDATE";
			objARVDTLM_XCHG_RATE.Compulsory = true;
			objARVDTLM_XCHG_RATE.Caption = _Captions.Caption(UID_CODE, "lbl_XCHG_RATE");
			objARVDTLM_XCHG_RATE.COLSPAN = 1;
			objARVDTLM_XCHG_RATE.ROWSPAN = 1;
			objARVDTLM_XCHG_RATE.Index = 106000;
			objARVDTLM_XCHG_RATE.NEW_LINE = false;
			objARVDTLM_XCHG_RATE.NEW_CELL = true;
			objARVDTLM_XCHG_RATE.LINE_REVEAL = false;
			oXForm.AddObject(objARVDTLM_XCHG_RATE);
			objARVDTLM_ACC_CODE.Name = "Txt_ARVDTLM_ACC_CODE";
			objARVDTLM_ACC_CODE.OnBlurEvents = "";
			objARVDTLM_ACC_CODE.Length = 18;
			objARVDTLM_ACC_CODE.Height = 0;
			objARVDTLM_ACC_CODE.Decimal_Point = 0;
			objARVDTLM_ACC_CODE.STATUS_CODE = "ADDNEW,UPDATE";
			objARVDTLM_ACC_CODE.Compulsory = true;
			objARVDTLM_ACC_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_ACC_CODE");
			objARVDTLM_ACC_CODE.COLSPAN = 1;
			objARVDTLM_ACC_CODE.ROWSPAN = 1;
			objARVDTLM_ACC_CODE.Index = 107000;
			objARVDTLM_ACC_CODE.NEW_LINE = true;
			objARVDTLM_ACC_CODE.NEW_CELL = true;
			objARVDTLM_ACC_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objARVDTLM_ACC_CODE);
			objARVDTLM_ACC_CODE.Browser = objARVDTLM_ACC_CODEBrw;
			objARVDTLM_ACC_CODEBrw.UGET_CODE = "UGET0101A";
			objARVDTLM_ACC_CODEBrw.Data_Viewer = "";
			objARVDTLM_ACC_CODEBrw.ACTIVE_FIELD = "ACCDTBM.ACC_CODE";
			objARVDTLM_ACC_CODE.OnBlurEvents = "RefreshData('UGET0101A','XREF','Txt_ARVDTLM_ACC_CODE');";
			objARVDTLM_ACC_CODE.OnBlurEvents = "RefreshData('UGET0101A','VIEW','Txt_ARVDTLM_ACC_CODE');";
			objARVDTLM_ACC_CODE.UGET_CODE = "UGET0101A";
			objVARIABLE_ACC_NAME01.Name = "Txt_VARIABLE_ACC_NAME01";
			objVARIABLE_ACC_NAME01.OnBlurEvents = "";
			objVARIABLE_ACC_NAME01.Length = 40;
			objVARIABLE_ACC_NAME01.Height = 0;
			objVARIABLE_ACC_NAME01.Decimal_Point = 0;
			objVARIABLE_ACC_NAME01.STATUS_CODE = "";
			objVARIABLE_ACC_NAME01.Compulsory = false;
			objVARIABLE_ACC_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_ACC_NAME01");
			// The account name spans four cells so it can sit beside the account code it
			// describes.
			objVARIABLE_ACC_NAME01.COLSPAN = 4;
			objVARIABLE_ACC_NAME01.ROWSPAN = 1;
			objVARIABLE_ACC_NAME01.Index = 108000;
			objVARIABLE_ACC_NAME01.NEW_LINE = false;
			objVARIABLE_ACC_NAME01.NEW_CELL = true;
			objVARIABLE_ACC_NAME01.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_ACC_NAME01);
			objARVDTLM_SIGN_CODE.Name = "Txt_ARVDTLM_SIGN_CODE";
			objARVDTLM_SIGN_CODE.OnBlurEvents = "";
			objARVDTLM_SIGN_CODE.Length = 2;
			objARVDTLM_SIGN_CODE.Height = 0;
			objARVDTLM_SIGN_CODE.Decimal_Point = 0;
			objARVDTLM_SIGN_CODE.STATUS_CODE = "ADDNEW,UPDATE";
			objARVDTLM_SIGN_CODE.Compulsory = true;
			objARVDTLM_SIGN_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_SIGN_CODE");
			objARVDTLM_SIGN_CODE.COLSPAN = 1;
			objARVDTLM_SIGN_CODE.ROWSPAN = 1;
			objARVDTLM_SIGN_CODE.Index = 109000;
			objARVDTLM_SIGN_CODE.NEW_LINE = true;
			objARVDTLM_SIGN_CODE.NEW_CELL = true;
			objARVDTLM_SIGN_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objARVDTLM_SIGN_CODE);
			// SIGN_CODE has no browser; its blur refresh and UGET_CODE use the brace-wrapped list
			// "{D,C}" in place of a lookup code.
			objARVDTLM_SIGN_CODE.OnBlurEvents = "RefreshData('{D,C}','XREF','Txt_ARVDTLM_SIGN_CODE');";
			objARVDTLM_SIGN_CODE.UGET_CODE = "{D,C}";
			objARVDTLM_AR_CCY_AMT.Name = "Txt_ARVDTLM_AR_CCY_AMT";
			objARVDTLM_AR_CCY_AMT.OnBlurEvents = "";
			objARVDTLM_AR_CCY_AMT.Length = 18;
			objARVDTLM_AR_CCY_AMT.Height = 0;
			objARVDTLM_AR_CCY_AMT.Decimal_Point = 2;
			objARVDTLM_AR_CCY_AMT.STATUS_CODE = "ADDNEW,UPDATE";
			objARVDTLM_AR_CCY_AMT.Compulsory = true;
			objARVDTLM_AR_CCY_AMT.Caption = _Captions.Caption(UID_CODE, "lbl_AR_CCY_AMT");
			objARVDTLM_AR_CCY_AMT.COLSPAN = 1;
			objARVDTLM_AR_CCY_AMT.ROWSPAN = 1;
			objARVDTLM_AR_CCY_AMT.Index = 110000;
			objARVDTLM_AR_CCY_AMT.NEW_LINE = false;
			objARVDTLM_AR_CCY_AMT.NEW_CELL = true;
			objARVDTLM_AR_CCY_AMT.LINE_REVEAL = false;
			oXForm.AddObject(objARVDTLM_AR_CCY_AMT);
			objARVDTLM_AR_DET_AMT.Name = "Txt_ARVDTLM_AR_DET_AMT";
			objARVDTLM_AR_DET_AMT.OnBlurEvents = "";
			objARVDTLM_AR_DET_AMT.Length = 18;
			objARVDTLM_AR_DET_AMT.Height = 0;
			objARVDTLM_AR_DET_AMT.Decimal_Point = 2;
			objARVDTLM_AR_DET_AMT.STATUS_CODE = "";
			objARVDTLM_AR_DET_AMT.Compulsory = false;
			objARVDTLM_AR_DET_AMT.Caption = _Captions.Caption(UID_CODE, "lbl_AR_DET_AMT");
			objARVDTLM_AR_DET_AMT.COLSPAN = 1;
			objARVDTLM_AR_DET_AMT.ROWSPAN = 1;
			objARVDTLM_AR_DET_AMT.Index = 111000;
			objARVDTLM_AR_DET_AMT.NEW_LINE = false;
			objARVDTLM_AR_DET_AMT.NEW_CELL = true;
			objARVDTLM_AR_DET_AMT.LINE_REVEAL = false;
			oXForm.AddObject(objARVDTLM_AR_DET_AMT);
			objARVDTLM_AR_RMKS.Name = "Txt_ARVDTLM_AR_RMKS";
			objARVDTLM_AR_RMKS.OnBlurEvents = "";
			objARVDTLM_AR_RMKS.Length = 80;
			objARVDTLM_AR_RMKS.Height = 0;
			objARVDTLM_AR_RMKS.Decimal_Point = 0;
			objARVDTLM_AR_RMKS.STATUS_CODE = "ADDNEW,UPDATE";
			objARVDTLM_AR_RMKS.Compulsory = false;
			objARVDTLM_AR_RMKS.Caption = _Captions.Caption(UID_CODE, "lbl_AR_RMKS");
			// The remarks memo spans eight cells and starts its own line.
			objARVDTLM_AR_RMKS.COLSPAN = 8;
			objARVDTLM_AR_RMKS.ROWSPAN = 1;
			objARVDTLM_AR_RMKS.Index = 119000;
			objARVDTLM_AR_RMKS.NEW_LINE = true;
			objARVDTLM_AR_RMKS.NEW_CELL = true;
			objARVDTLM_AR_RMKS.LINE_REVEAL = false;
			oXForm.AddObject(objARVDTLM_AR_RMKS);
			objVARIABLE_AR_DR_AMT.Name = "Txt_VARIABLE_AR_DR_AMT";
			objVARIABLE_AR_DR_AMT.OnBlurEvents = "";
			objVARIABLE_AR_DR_AMT.Length = 10;
			objVARIABLE_AR_DR_AMT.Height = 0;
			objVARIABLE_AR_DR_AMT.Decimal_Point = 2;
			objVARIABLE_AR_DR_AMT.STATUS_CODE = "";
			objVARIABLE_AR_DR_AMT.Compulsory = false;
			objVARIABLE_AR_DR_AMT.Caption = _Captions.Caption(UID_CODE, "lbl_AR_DR_AMT");
			objVARIABLE_AR_DR_AMT.COLSPAN = 1;
			objVARIABLE_AR_DR_AMT.ROWSPAN = 1;
			objVARIABLE_AR_DR_AMT.Index = 120000;
			objVARIABLE_AR_DR_AMT.NEW_LINE = true;
			objVARIABLE_AR_DR_AMT.NEW_CELL = true;
			// Only the debit total has LINE_REVEAL set to true; every other control in this file
			// sets it false or leaves it unset.
			objVARIABLE_AR_DR_AMT.LINE_REVEAL = true;
			oXForm.AddObject(objVARIABLE_AR_DR_AMT);
			objVARIABLE_AR_CR_AMT.Name = "Txt_VARIABLE_AR_CR_AMT";
			objVARIABLE_AR_CR_AMT.OnBlurEvents = "";
			objVARIABLE_AR_CR_AMT.Length = 10;
			objVARIABLE_AR_CR_AMT.Height = 0;
			objVARIABLE_AR_CR_AMT.Decimal_Point = 2;
			objVARIABLE_AR_CR_AMT.STATUS_CODE = "";
			objVARIABLE_AR_CR_AMT.Compulsory = false;
			objVARIABLE_AR_CR_AMT.Caption = _Captions.Caption(UID_CODE, "lbl_AR_CR_AMT");
			objVARIABLE_AR_CR_AMT.COLSPAN = 1;
			objVARIABLE_AR_CR_AMT.ROWSPAN = 1;
			objVARIABLE_AR_CR_AMT.Index = 121000;
			objVARIABLE_AR_CR_AMT.NEW_LINE = false;
			objVARIABLE_AR_CR_AMT.NEW_CELL = true;
			objVARIABLE_AR_CR_AMT.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_AR_CR_AMT);
			objVARIABLE_DIFF_DET_AMT.Name = "Txt_VARIABLE_DIFF_DET_AMT";
			objVARIABLE_DIFF_DET_AMT.OnBlurEvents = "";
			objVARIABLE_DIFF_DET_AMT.Length = 10;
			objVARIABLE_DIFF_DET_AMT.Height = 0;
			objVARIABLE_DIFF_DET_AMT.Decimal_Point = 2;
			objVARIABLE_DIFF_DET_AMT.STATUS_CODE = "";
			objVARIABLE_DIFF_DET_AMT.Compulsory = false;
			objVARIABLE_DIFF_DET_AMT.Caption = _Captions.Caption(UID_CODE, "lbl_DIFF_DET_AMT");
			objVARIABLE_DIFF_DET_AMT.COLSPAN = 1;
			objVARIABLE_DIFF_DET_AMT.ROWSPAN = 1;
			objVARIABLE_DIFF_DET_AMT.Index = 122000;
			objVARIABLE_DIFF_DET_AMT.NEW_LINE = false;
			objVARIABLE_DIFF_DET_AMT.NEW_CELL = true;
			objVARIABLE_DIFF_DET_AMT.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_DIFF_DET_AMT);
			// Process loads the user-defined field rows; each row becomes one extra control on the
			// form.
			_ZZCDF.Process();
			foreach (VContexts _Context in _ZZCDF.ZZCDFS) {
				AComponent _AComponent;
				// The CDF_TP_CODE type picks the control: "D" a date box, "L" a check box, "N" a
				// float box, and any other value, including empty, a text box.
				if (_Context.getValue("CDF_TP_CODE") == "D") {
					_AComponent = new WebDateBox();
				} else if (_Context.getValue("CDF_TP_CODE") == "L") {
					_AComponent = new WebCheckBox();
				} else if (_Context.getValue("CDF_TP_CODE") == "N") {
					_AComponent = new WebFloatBox();
				} else {
					_AComponent = new WebTextBox();
				}
				// The control name is "Txt_CDF_" followed by the field code, so a row with
				// CDF_CODE "X1" gives a control named "Txt_CDF_X1".
				_AComponent.Name = "Txt_CDF_" + _Context.getValue("CDF_CODE");
				_AComponent.Length = _Context.getInteger("CDF_LENGTH");
				_AComponent.Height = 1;
				_AComponent.Decimal_Point = _Context.getInteger("DECIMAL_POINT");
				_AComponent.STATUS_CODE = _Context.getValue("STATUS_CODE");
				// A nullable column gives an optional control; a column that is not nullable makes
				// the field compulsory.
				_AComponent.Compulsory = !_Context.getBoolean("COLUMN_NULLABLE");
				// A non-empty LABEL_ID is resolved through the caption table; otherwise the row's
				// CDF_NAME01 text is used as the caption as it stands.
				if (_Context.getValue("LABEL_ID") != "") {
					_AComponent.Caption = _Captions.Caption(UID_CODE, _Context.getValue("LABEL_ID"));
				} else {
					_AComponent.Caption = _Context.getValue("CDF_NAME01");
				}
				_AComponent.COLSPAN = 1;
				_AComponent.ROWSPAN = 1;
				// Generated controls take their Index from the row's ORDINAL, which sets where
				// they fall among the fixed controls numbered 102000 to 122000.
				_AComponent.Index = _Context.getInteger("ORDINAL");
				_AComponent.NEW_LINE = true;
				_AComponent.NEW_CELL = true;
				_AComponent.LINE_REVEAL = false;
				_ZZCDFElect.Add(_AComponent);
				oXForm.AddObject(_AComponent);
			}
			// The security, stage and audit captions are added through AuthObject only when the
			// logon id has the SECURITY_CODE right for this screen; without it none of them
			// appear.
			if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE")) {
				objARVDTLM_USECURITY_CODE1.NEW_LINE = true;
				objARVDTLM_USECURITY_CODE1.Name = "Txt_ARVDTLM_USECURITY_CODE1";
				objARVDTLM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
				oXForm.AuthObject(objARVDTLM_USECURITY_CODE1);
				objARVDTLM_USECURITY_CODE2.Name = "Txt_ARVDTLM_USECURITY_CODE2";
				objARVDTLM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
				oXForm.AuthObject(objARVDTLM_USECURITY_CODE2);
				objARVDTLM_USECURITY_CODE3.NEW_LINE = true;
				objARVDTLM_USECURITY_CODE3.Name = "Txt_ARVDTLM_USECURITY_CODE3";
				objARVDTLM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
				oXForm.AuthObject(objARVDTLM_USECURITY_CODE3);
				objARVDTLM_USECURITY_CODE4.Name = "Txt_ARVDTLM_USECURITY_CODE4";
				objARVDTLM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
				oXForm.AuthObject(objARVDTLM_USECURITY_CODE4);
				objARVDTLM_USECURITY_CODE5.NEW_LINE = true;
				objARVDTLM_USECURITY_CODE5.Name = "Txt_ARVDTLM_USECURITY_CODE5";
				objARVDTLM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
				oXForm.AuthObject(objARVDTLM_USECURITY_CODE5);
				objARVDTLM_USECURITY_CODE6.Name = "Txt_ARVDTLM_USECURITY_CODE6";
				objARVDTLM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
				oXForm.AuthObject(objARVDTLM_USECURITY_CODE6);
				objARVDTLM_USECURITY_RIGHT.NEW_LINE = true;
				objARVDTLM_USECURITY_RIGHT.Name = "Txt_ARVDTLM_USECURITY_RIGHT";
				objARVDTLM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
				oXForm.AuthObject(objARVDTLM_USECURITY_RIGHT);
				objARVDTLM_USTAGE_CODE.NEW_LINE = false;
				objARVDTLM_USTAGE_CODE.Name = "Txt_ARVDTLM_USTAGE_CODE";
				objARVDTLM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
				oXForm.AuthObject(objARVDTLM_USTAGE_CODE);
				objARVDTLM_UZADD_DATE.NEW_LINE = true;
				objARVDTLM_UZADD_DATE.Name = "Txt_ARVDTLM_UZADD_DATE";
				objARVDTLM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
				oXForm.AuthObject(objARVDTLM_UZADD_DATE);
				objARVDTLM_UZADD_USER.Name = "Txt_ARVDTLM_UZADD_USER";
				objARVDTLM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
				oXForm.AuthObject(objARVDTLM_UZADD_USER);
				objARVDTLM_UZCHG_DATE.NEW_LINE = true;
				objARVDTLM_UZCHG_DATE.Name = "Txt_ARVDTLM_UZCHG_DATE";
				objARVDTLM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
				oXForm.AuthObject(objARVDTLM_UZCHG_DATE);
				objARVDTLM_UZCHG_USER.Name = "Txt_ARVDTLM_UZCHG_USER";
				objARVDTLM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
				oXForm.AuthObject(objARVDTLM_UZCHG_USER);
			}
			objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
			objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
			objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
			objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
			objDATA_VFS_UXDIR_CODE.Index = 102002;
			objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
			oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
			// The screen code caption is added through AuthObject outside the access check, so it
			// is added for every user.
			objARVDTLM_XUID_CODE.NEW_LINE = true;
			objARVDTLM_XUID_CODE.Name = "Txt_ARVDTLM_XUID_CODE";
			objARVDTLM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			objARVDTLM_XUID_CODE.Text = "UID02205B";
			oXForm.AuthObject(objARVDTLM_XUID_CODE);
			// The caption returned here is discarded; the one that counts was assigned three lines
			// above.
			_Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			// Dependencies are processed and attached only after every fixed, generated and
			// authorised control has been added, and the form goes onto the window last.
			_XDepend.Process();
			oXForm.AddXDepend(_XDepend.Depends);
			oWindow.AddWebForm(oXForm);

			// Grid settings are assigned before the grid's own OnInit runs; WxfLook_Up is set
			// after it.
			_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
			_WebCellsPanel.Name = "Wxf";
			_WebCellsPanel.UID_CODE = UID_CODE;
			_WebCellsPanel.USQL_CODE = "QID02205B";
			_WebCellsPanel.STATUS_CODE = "VIEW";
			_WebCellsPanel.IsRender = true;
			_WebCellsPanel.DbName = DbName;
			_WebCellsPanel.PageSize = 15;
			_WebCellsPanel.OnInit(objHttpContext);
			_WebCellsPanel.WxfLook_Up = true;
			// USQL_CODE was set to "QID02205B" above, so the grid is added unless its OnInit
			// cleared that code.
			if (_WebCellsPanel.USQL_CODE != "") oWindow.AddWxfPanel(_WebCellsPanel);
			oWindow.DbName = DbName;
			// The window is initialised last, after its panels, lookup, form and grid are all in
			// place.
			oWindow.OnInit(objHttpContext);
		}

		/// <summary>
		/// Needs OnInit to have run, since Trans, oXForm and the grid are set up there; the grid's
		/// filters must be added before Process is called on it.
		/// </summary>
		public void Render(HtmlTextWriter objTextWriter) {
			// Publishes the grid's view status and the current stage under this screen's panel
			// before the toolbar is built.
			objWebPanels.setValue("UID02205B", "view_status", _WebCellsPanel.VIEW_STATUS);
			objWebPanels["UID02205B", "stage"] = ZZVIEW_STAGEU_CODE;
			dbToolbar _dbToolbar = new dbToolbar();
			_dbToolbar.BTNS_CODE = "BASIC;";
			_dbToolbar.UID_CODE = UID_CODE;
			_dbToolbar.Trans = Trans;
			_dbToolbar.DATA_STATUS_CODE = _UID02205BEntity.DATA_STATUS_CODE;
			_dbToolbar.Process();
			// The toolbar's buttons replace objWebBTNS, and this set is what AddToolBar puts on
			// the window below.
			objWebBTNS = _dbToolbar.XWebBTNS;
			ZZBTNS _BasicFuns = new ZZBTNS();
			// Function buttons are worked out from the entity's data status; nothing in the block
			// that checks their BTNS is run.
			_BasicFuns.BTNS_CODE = "UID02205B_FUNS;Basic_VFS";
			_BasicFuns.UID_CODE = UID_CODE;
			_BasicFuns.BTN_CLASS_CODE = "FUNS";
			_BasicFuns.Trans = Trans;
			_BasicFuns.DATA_STATUS_CODE = _UID02205BEntity.DATA_STATUS_CODE;
			_BasicFuns.Process();
			if (_BasicFuns.BTNS != null) {
			}
			ZZBTNS _Advances = new ZZBTNS();
			// Print-class buttons also take the view stage, so what they offer can depend on the
			// stage as well as the data status.
			_Advances.BTNS_CODE = "ADVANCE;UID02205B";
			_Advances.UID_CODE = UID_CODE;
			_Advances.BTN_CLASS_CODE = "PRINT";
			_Advances.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_Advances.Trans = Trans;
			_Advances.DATA_STATUS_CODE = _UID02205BEntity.DATA_STATUS_CODE;
			_Advances.Process();
			if (_Advances.BTNS != null) {
			}
			oWindow.AddToolBar(objWebBTNS);

			// The stage caption is set here, but it only shows when OnInit added it under the
			// access check.
			objARVDTLM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
			// The view status and stage are written back into the status store and copied to the
			// window and grid, so all three carry the same values into rendering.
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.Trans = Trans;
			_WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;
			// The grid is pointed at the entity's primary key data, so the current record can be
			// marked among its rows.
			_WebCellsPanel.Pointer_Value = _UID02205BEntity.PK_DATA;
			if (_WebCellsPanel.USQL_CODE != "") {
				// Grid rows are limited to the AR_NO that the "UID02205A" panel published, not the
				// one getValue stores under "UID02205B".
				_WebCellsPanel.AddSimpleWhereClause("ARVDTLM", "AR_NO", objWebPanels["UID02205A", "XAR_NO"]);
				// The quick search applies only when both the option text and the lookup text are
				// non-empty; an empty search box leaves only the AR_NO filter.
				if (_WebOption.Text != "" && _WebLookup.Text != "") {
					string _lookup_option_items = "";
					_lookup_option_items += ";ARVDTLM.AR_NO";
					_lookup_option_items += ";ARVDTLM.AR_DT";
					_lookup_option_items += ";ARVDTLM.CCY_CODE";
					_lookup_option_items += ";ARVDTLM.ACC_CODE";
					_lookup_option_items += ";ARVDTLM.SIGN_CODE";
					_lookup_option_items += ";ARVDTLM.AR_RMKS";
					
					// Logs the chosen option at error level on every filtered render.
					ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
					// Three cases: an option text holding ";" is passed as an any-column list; the
					// exact key ZZLOOKUP_ANY_COLUMN is expanded to the six columns built above, as
					// ";ARVDTLM.AR_NO;ARVDTLM.AR_DT;…"; any other text such as "ARVDTLM.CCY_CODE"
					// is searched as a single column with an empty key.
					if (_WebOption.Text.IndexOf(";") >= 0) {
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
					} else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN") {
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _lookup_option_items, _WebLookup.Text);
					} else {
						_WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
					}
				}
			}
			// Runs the grid query once all where clauses are in place; clauses added after this
			// point would not affect this render.
			_WebCellsPanel.Process();
			// The window gets the updated status store, the exception list and the shared context,
			// then writes the whole page.
			oWindow.WindowsStatus = _STATUS_DATA;
			oWindow.UID_CODE = "UID02205B";
			oWindow.Template = "";
			oWindow.Trans = Trans;
			oWindow.Exceptions = Exceptions;
			oWindow.Render(objTextWriter);
		}

		/// <summary>
		/// Replacing the entity changes what setValue fills, what getValue shows and what data
		/// status and pointer Render uses.
		/// </summary>
		public UID02205BE Entity { get { return _UID02205BEntity; } set { _UID02205BEntity = value; } }
		/// <summary>
		/// These two properties read and write the lookup and option text directly, which is what
		/// Render's quick search filter tests.
		/// </summary>
		public string ZZLookup { get { return _WebLookup.Text; } set { _WebLookup.Text = value; } }
		public string ZZWebOption { get { return _WebOption.Text; } set { _WebOption.Text = value; } }
		/// <summary>
		/// OnInit replaces this panel set, so a value assigned before OnInit does not survive it.
		/// </summary>
		public WebPanels ZZPanels { get { return objWebPanels; } set { objWebPanels = value; } }
		/// <summary>
		/// OnInit overwrites this with the configured database name, so a value set earlier is not
		/// used.
		/// </summary>
		public string DbName { get { return _DbName; } set { _DbName = value; } }
		public string ZZLiveBlock { get { return _ZZLiveBlock; } set { _ZZLiveBlock = value; } }
		public string ZZLOGON_ID { get { return _ZZLOGON_ID; } set { _ZZLOGON_ID = value; } }
		public string ZZEventOpts { get { return _ZZEventOpts; } set { _ZZEventOpts = value; } }
		public string ZZVIEW_STATUS_CODE { get { return _ZZVIEW_STATUS_CODE; } set { _ZZVIEW_STATUS_CODE = value; } }
		public string ZZVIEW_STAGEU_CODE { get { return _ZZVIEW_STAGEU_CODE; } set { _ZZVIEW_STAGEU_CODE = value; } }
		public string ZZEventStatus { get { return _ZZEventStatus; } set { _ZZEventStatus = value; } }
		public string ZZEventStage { get { return _ZZEventStage; } set { _ZZEventStage = value; } }
		public string ZZEventArgs { get { return _ZZEventArgs; } set { _ZZEventArgs = value; } }
		public string LOGON_LANG { get { return _LOGON_LANG; } set { _LOGON_LANG = value; } }
		public string ATVT_CODE { get { return _ATVT_CODE; } set { _ATVT_CODE = value; } }
		public string DATA_STATUS_CODE { get { return _DATA_STATUS_CODE; } set { _DATA_STATUS_CODE = value; } }
	}
}
