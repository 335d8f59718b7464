/*
 * Drives each job of the voucher-line panel end to end: a test opens UID02205B.aspx for voucher
 * AR0001, posts that page's own fields back with an event and a status, and reads fields, messages
 * and grid keys out of the HTML that returns. Sql changes or checks rows between requests, and
 * Call runs the panel's logic object directly in the served program's domain. Every expectation
 * rests on the seed reloaded before each test: three lines D00000000001 to D00000000003 under
 * AR0001, with debit and credit totals of 1000.00.
 */
using System;
using System.Linq;
using System.Text;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
    // One test a job of the panel, through UID02205BUI as the page runs it.
    public class JobTests : PanelTest
    {
        [Fact]
        public void OpenShowsTheFirstLineOfTheHeaderVoucherWithItsTotalsAndGrid()
        {
            // The first request carries only the live block and the header's voucher, so the panel
            // shows the first line by key with the totals of all lines; a zero difference means
            // debit and credit agree.
            string cPage = Page(OPEN);
            Assert.Equal("D00000000001", Field(cPage, "Txt_ARVDTLM_AR_DT"));
            Assert.Equal("Trade debtors", Field(cPage, "Txt_VARIABLE_ACC_NAME01"));
            Assert.Equal("1000.00", Field(cPage, "Txt_VARIABLE_AR_DR_AMT"));
            Assert.Equal("1000.00", Field(cPage, "Txt_VARIABLE_AR_CR_AMT"));
            Assert.Equal("0.00", Field(cPage, "Txt_VARIABLE_DIFF_DET_AMT"));
            Assert.Contains("<th>Exchange rate *</th>", cPage);
            Assert.Contains("ZZPost('NEXT','VIEW')\">Next</button>", cPage);
            Assert.Contains("name=\"Txt_Quick_Data\"", cPage);
            Assert.Equal(new[] { "D00000000001", "D00000000002", "D00000000003" }, Grid(cPage));
        }

        [Fact]
        public void BrowseMovesThroughTheVoucherLinesAndSaysWhereTheyEnd()
        {
            string cPage = Post(Page(OPEN), "NEXT", "VIEW");
            Assert.Equal("D00000000002", Field(cPage, "Txt_ARVDTLM_AR_DT"));
            Assert.Equal("D00000000001", Field(Post(cPage, "PREV", "VIEW"), "Txt_ARVDTLM_AR_DT"));
            cPage = Post(cPage, "LAST", "VIEW");
            Assert.Equal("D00000000003", Field(cPage, "Txt_ARVDTLM_AR_DT"));
            // NEXT on the last line gives a message instead of moving past the end; PREV on the
            // first line does the same below.
            Assert.Contains("this is the last line", Messages(Post(cPage, "NEXT", "VIEW")));
            cPage = Post(cPage, "FIRST", "VIEW");
            Assert.Equal("D00000000001", Field(cPage, "Txt_ARVDTLM_AR_DT"));
            Assert.Contains("this is the first line", Messages(Post(cPage, "PREV", "VIEW")));
            // CANCEL from the last line brings back D00000000001, not the line it was posted from.
            Assert.Equal("D00000000001", Field(Post(Post(cPage, "LAST", "VIEW"), "CANCEL", "VIEW"), "Txt_ARVDTLM_AR_DT"));
            // With every line of AR0001 removed behind the page's back, FIRST reports the empty
            // voucher instead of failing.
            Sql("DELETE FROM ARVDTLM WHERE AR_NO = 'AR0001'");
            Assert.Contains("there are no lines", Messages(Post(cPage, "FIRST", "VIEW")));
        }

        [Fact]
        public void LookupFindsALineByAnyColumnOrByTheChosenOneAndFiltersTheGrid()
        {
            // While the any-column setting is on, the quick text Sales matches D00000000002
            // through a column other than its key, and the grid narrows to that one match.
            string cPage = Post(Page(OPEN), "LOOKUP", "VIEW", "Txt_Quick_Data=Sales");
            Assert.Equal("D00000000002", Field(cPage, "Txt_ARVDTLM_AR_DT"));
            Assert.Equal(new[] { "D00000000002" }, Grid(cPage));
            // The C# literal puts C:\\docs into the SQL, which MySQL stores as C:\docs, so the
            // lookup below must match the backslash literally.
            Sql("UPDATE ARVDTLM SET AR_RMKS = 'C:\\\\docs' WHERE AR_DT = 'D00000000003'");
            cPage = Post(Page(OPEN), "LOOKUP", "VIEW", "Txt_Quick_Data=C:\\docs");
            Assert.Equal("D00000000003", Field(cPage, "Txt_ARVDTLM_AR_DT"));
            Assert.Equal(new[] { "D00000000003" }, Grid(cPage));
            // With any-column lookup off, only the field posted in Txt_Quick_Field is searched,
            // here account 2200, and that field stays selected on the page.
            Sql("UPDATE ZZSETTINGM SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZLOOKUP_ANY_COLUMN'");
            cPage = Post(Page(OPEN), "LOOKUP", "VIEW", "Txt_Quick_Field=ARVDTLM.ACC_CODE", "Txt_Quick_Data=2200");
            Assert.Contains("<option value=\"ARVDTLM.ACC_CODE\" selected>Account</option>", cPage);
            Assert.Equal("D00000000003", Field(cPage, "Txt_ARVDTLM_AR_DT"));
            Assert.Equal(new[] { "D00000000003" }, Grid(cPage));
        }

        [Fact]
        public void PickupShowsTheLineOfTheClickedGridRow()
        {
            string cPage = Page(OPEN);
            // The grid row of D00000000003 carries its key as the third onclick argument; the
            // regex lifts it out so the post sends what a click would.
            string cKey = System.Text.RegularExpressions.Regex.Match(cPage, "ZZPost\\('PICKUP','VIEW','([^']*)'\\)\"><td>D00000000003").Groups[1].Value;
            cPage = Post(cPage, "PICKUP", "VIEW", "ZZEventOpts=" + cKey);
            Assert.Equal("D00000000003", Field(cPage, "Txt_ARVDTLM_AR_DT"));
            Assert.Equal("Output tax", Field(cPage, "Txt_VARIABLE_ACC_NAME01"));
        }

        [Fact]
        public void NewLineTakesTheDefaultsAndRefreshFillsRateAccountNameAndSign()
        {
            // NEW with blanked fields shows that HKD at rate 1.00000 are the panel's own defaults.
            string cPage = Post(Page(OPEN), "NEW", "ADDNEW", "Txt_ARVDTLM_CCY_CODE=", "Txt_ARVDTLM_XCHG_RATE=", "Txt_ARVDTLM_ACC_CODE=",
                "Txt_ARVDTLM_SIGN_CODE=", "Txt_ARVDTLM_AR_CCY_AMT=", "Txt_ARVDTLM_AR_RMKS=");
            Assert.Equal("ADDNEW", Field(cPage, "ZZVIEW_STATUS_CODE"));
            Assert.Equal("HKD", Field(cPage, "Txt_ARVDTLM_CCY_CODE"));
            Assert.Equal("1.00000", Field(cPage, "Txt_ARVDTLM_XCHG_RATE"));
            Assert.Contains("name=\"Txt_ARVDTLM_CCY_CODE\" data-st=\"ADDNEW,UPDATE\" onblur=\"RefreshData(", cPage);
            // the account field refreshes by its own lookup
            Assert.Contains("onblur=\"RefreshData(&#39;UGET0101A&#39;,&#39;VIEW&#39;,&#39;Txt_ARVDTLM_ACC_CODE", cPage);
            // REFRESH fills dependent fields without saving: USD brings rate 7.80000, account 4000
            // its name Sales and sign C, and the credit total stays 1000.00 because nothing is
            // stored.
            cPage = Post(cPage, "REFRESH", "ADDNEW", "Txt_ARVDTLM_CCY_CODE=USD", "Txt_ARVDTLM_ACC_CODE=4000");
            Assert.Equal("USD", Field(cPage, "Txt_ARVDTLM_CCY_CODE"));
            Assert.Equal("7.80000", Field(cPage, "Txt_ARVDTLM_XCHG_RATE"));
            Assert.Equal("Sales", Field(cPage, "Txt_VARIABLE_ACC_NAME01"));
            Assert.Equal("C", Field(cPage, "Txt_ARVDTLM_SIGN_CODE"));
            Assert.Equal("1000.00", Field(cPage, "Txt_VARIABLE_AR_CR_AMT"));
        }

        [Fact]
        public void AddNewSavesTheLineUnderTheNextSerialWithAmountsAndStamps()
        {
            string cPage = Post(Page(OPEN), "NEW", "ADDNEW", "Txt_ARVDTLM_CCY_CODE=USD", "Txt_ARVDTLM_ACC_CODE=4000", "Txt_ARVDTLM_SIGN_CODE=C",
                "Txt_ARVDTLM_AR_CCY_AMT=", "Txt_ARVDTLM_AR_RMKS=");
            // 10 USD at 7.80000 gives 78.00 local, so the credit total becomes 1000.00 + 78.00 =
            // 1078.00.
            cPage = Post(cPage, "SAVE", "VIEW", "Txt_ARVDTLM_AR_CCY_AMT=10", "Txt_ARVDTLM_AR_RMKS=Freight");
            Assert.Equal("", Messages(cPage));
            Assert.Equal("D00000000006", Field(cPage, "Txt_ARVDTLM_AR_DT"));
            Assert.Equal("1078.00", Field(cPage, "Txt_VARIABLE_AR_CR_AMT"));
            // The new line takes serial 4 after the three existing lines and key D00000000006,
            // stamped with the user, security right 50 and an add date.
            Assert.Equal("AR0001|4|78.00|DEMO|50|1", Sql("SELECT CONCAT_WS('|', AR_NO, SERIAL_NO, AR_DET_AMT, ZADD_USER, ZSECURITY_RIGHT,"
                + " ZADD_DATE IS NOT NULL) FROM ARVDTLM WHERE AR_DT = 'D00000000006' AND AR_RMKS = 'Freight'"));
            Assert.Equal(4, Grid(cPage).Length);
        }

        [Fact]
        public void UpdateChangesTheLineAndItsLocalAmount()
        {
            // the line is in reach by the user's codes for the lines, whatever those for the accounts
            Sql("UPDATE ZZDATAAUTH SET SECURITY_CODE1 = 'HK' WHERE LOGON_ID = 'DEMO'; UPDATE ARVDTLM SET ZSECURITY_CODE1 = 'HK';"
                + " INSERT INTO ZZDATAAUTH (LOGON_ID, TABLE_NAME, SECURITY_CODE1) VALUES ('DEMO', 'ACCDTBM', 'AC')");
            string cPage = Post(Page(OPEN), "EDIT", "UPDATE");
            Assert.Equal("UPDATE", Field(cPage, "ZZVIEW_STATUS_CODE"));
            // EUR is refreshed in before the save, and 100 EUR is stored as 845.00, a rate of
            // 8.45; the change user is stamped and the backslash in the remark is kept as posted.
            cPage = Post(Post(cPage, "REFRESH", "UPDATE", "Txt_ARVDTLM_CCY_CODE=EUR"), "SAVE", "VIEW", "Txt_ARVDTLM_AR_CCY_AMT=100",
                "Txt_ARVDTLM_AR_RMKS=C:\\docs");
            Assert.Equal("", Messages(cPage));
            Assert.Equal("EUR|845.00|DEMO|C:\\docs", Sql("SELECT CONCAT_WS('|', CCY_CODE, AR_DET_AMT, ZCHG_USER, AR_RMKS) FROM ARVDTLM"
                + " WHERE AR_DT = 'D00000000001'"));
        }

        [Fact]
        public void DeleteRemovesTheLineAndShowsTheNext()
        {
            // The debit total falling to 0.00 shows the deleted line carried the voucher's whole
            // 1000.00 debit.
            string cPage = Post(Page(OPEN), "DELETE", "VIEW");
            Assert.Equal("0", Sql("SELECT COUNT(*) FROM ARVDTLM WHERE AR_DT = 'D00000000001'"));
            Assert.Equal("D00000000002", Field(cPage, "Txt_ARVDTLM_AR_DT"));
            Assert.Equal("0.00", Field(cPage, "Txt_VARIABLE_AR_DR_AMT"));
            // Without ZZSTATUSCHK the delete fails, comes back as one message, and the line stays.
            Sql("DROP TABLE ZZSTATUSCHK");
            Assert.Equal("Voucher lines: could not be done", Messages(Post(cPage, "DELETE", "VIEW")));
            Assert.Equal("1", Sql("SELECT COUNT(*) FROM ARVDTLM WHERE AR_DT = 'D00000000002'"));
        }

        [Fact]
        public void UserDefinedActionReachesThePanel()
        {
            // An event outside the built-in ones, with a part after a semicolon, raises no
            // message, leaves the status at VIEW and keeps the posted remark.
            string cPage = Post(Page(OPEN), "APPROVE;X", "VIEW", "Txt_ARVDTLM_AR_RMKS=kept");
            Assert.Equal("", Messages(cPage));
            Assert.Equal("VIEW", Field(cPage, "ZZVIEW_STATUS_CODE"));
            Assert.Equal("kept", Field(cPage, "Txt_ARVDTLM_AR_RMKS"));
        }

        [Fact]
        public void SearchFillsAGridWithTheFilteredLinesAndTheirKeys()
        {
            Sql("INSERT INTO ARVDTLM (AR_DT, AR_NO, SERIAL_NO) SELECT CONCAT('E', LPAD(seq, 11, '0')), 'AR0001', seq FROM seq_4_to_20");
            Assert.Equal("D00000000001 D00000000002 | D00000000002 D00000000003 " + Convert.ToBase64String(Encoding.UTF8.GetBytes("AR_DT=D00000000003"))
                + " | 13",
                Call(() =>
                {
                    UID02205BM objLogic = new UID02205BM();
                    objLogic.Trans = new StreamContext(ZZGeneral.DbName());
                    objLogic.ZZLOGON_ID = "DEMO";
                    objLogic.Initialize();
                    XEventArgs objArgs = new XEventArgs();
                    // Top 1 with the voucher filter in the T1/V1 pair returns D00000000001 and
                    // D00000000002.
                    objArgs.Top = 1;
                    objArgs.Data["T1"] = "ARVDTLM.AR_NO";
                    objArgs.Data["V1"] = "AR0001";
                    string cFirst = string.Join(" ", objLogic.Search(objArgs, new UID02205BE()).Wxf.Rows.Select(x => x["ARVDTLM.AR_DT"]));
                    // The T2/V2 pair adds a condition on AR_RMKS beside the first; only
                    // D00000000002 and D00000000003 pass it.
                    objArgs.Top = 5;
                    objArgs.Data["T2"] = "ARVDTLM.AR_RMKS";
                    objArgs.Data["V2"] = "a";
                    Wxf objWxf = objLogic.Search(objArgs, new UID02205BE()).Wxf;
                    // a page larger than ten rows, and one more that tells of more rows
                    int nRows = objLogic.Search(new XEventArgs { Top = 12 }, new UID02205BE()).Wxf.Rows.Count;
                    // Each row carries PK_DATA, the UTF-8 Base64 of AR_DT=key, as the expected
                    // string builds it; Top 12 over twenty lines gives 13.
                    return cFirst + " | " + string.Join(" ", objWxf.Rows.Select(x => x["ARVDTLM.AR_DT"])) + " " + objWxf.Rows.Last()["PK_DATA"]
                        + " | " + nRows;
                }));
        }
    }
}
