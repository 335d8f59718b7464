/*
 * Checks the rules and refusals the panel's jobs rest on, each test first changing seeded rights,
 * settings or rows with Sql, then posting pages or running framework classes through Call.
 * Refusals are read back as messages, and a closing query confirms that the stored lines did not
 * change.
 */
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Xunit;

namespace Ixlelin.Tests
{
    // The rules and error paths the jobs rest on.
    public class RuleTests : PanelTest
    {
        [Fact]
        public void AddNewRefusesMissingUnknownOrInvalidDataAndAZeroAmount()
        {
            // The new line has an account and an amount; the saves below differ only in currency,
            // sign and amount.
            string cPage = Post(Page(OPEN), "NEW", "ADDNEW", "Txt_ARVDTLM_ACC_CODE=1100", "Txt_ARVDTLM_AR_CCY_AMT=5", "Txt_ARVDTLM_AR_RMKS=");
            Assert.Equal("Currency: is missing", Messages(Post(cPage, "SAVE", "VIEW", "Txt_ARVDTLM_CCY_CODE=")));
            // Several faults come back together, joined by semicolons, the sign's fault before the
            // currency's.
            Assert.Equal("Dr/Cr: is not valid (X); Currency: is not found (ZZZ)",
                Messages(Post(cPage, "SAVE", "VIEW", "Txt_ARVDTLM_CCY_CODE=ZZZ", "Txt_ARVDTLM_SIGN_CODE=X")));
            // A zero amount counts as missing; the page stays in ADDNEW and the voucher keeps its
            // three lines.
            cPage = Post(cPage, "SAVE", "VIEW", "Txt_ARVDTLM_AR_CCY_AMT=0");
            Assert.Equal("Amount: is missing (Validate)", Messages(cPage));
            Assert.Equal("ADDNEW", Field(cPage, "ZZVIEW_STATUS_CODE"));
            Assert.Equal("3", Sql("SELECT COUNT(*) FROM ARVDTLM WHERE AR_NO = 'AR0001'"));
        }

        [Fact]
        public void APostedVoucherBlocksAddingChangingAndDeletingItsLines()
        {
            // AR0002 is posted, so adding, changing and deleting are each refused with one status
            // message, and its two lines still total 200.00.
            string cPage = Page("ZZLiveBlock=DEMO&UID02205A.XAR_NO=AR0002");
            string cBlocked = "Voucher status: The voucher is posted: its lines cannot change (POSTED)";
            Assert.Equal(cBlocked, Messages(Post(Post(cPage, "NEW", "ADDNEW", "Txt_ARVDTLM_AR_CCY_AMT=5"), "SAVE", "VIEW")));
            Assert.Equal(cBlocked, Messages(Post(Post(cPage, "EDIT", "UPDATE"), "SAVE", "VIEW", "Txt_ARVDTLM_AR_CCY_AMT=5")));
            Assert.Equal(cBlocked, Messages(Post(cPage, "DELETE", "VIEW")));
            Assert.Equal("2|200.00", Sql("SELECT CONCAT(COUNT(*), '|', SUM(AR_CCY_AMT)) FROM ARVDTLM WHERE AR_NO = 'AR0002'"));
        }

        [Fact]
        public void EachRightIsCheckedAgainstThePermissionTable()
        {
            // CLERK holds only ACCESS on UID02205B: the line shows but the security code field is
            // hidden, unlike for DEMO, and each change is refused with its own message.
            Sql("INSERT INTO ZZLIVEBLOCK VALUES ('CLERK', 'CLERK', 'EN'); INSERT INTO ZZDOCSRIGHT VALUES ('UID02205B', 'CLERK', 'ACCESS')");
            string cPage = Page("ZZLiveBlock=CLERK&UID02205A.XAR_NO=AR0001");
            Assert.Equal("D00000000001", Field(cPage, "Txt_ARVDTLM_AR_DT"));
            Assert.DoesNotContain("Txt_ARVDTLM_USECURITY_CODE1", cPage);
            Assert.Contains("Txt_ARVDTLM_USECURITY_CODE1", Page(OPEN));
            Assert.Equal("Voucher lines: you have no right to add", Messages(Post(Post(cPage, "NEW", "ADDNEW"), "SAVE", "VIEW")));
            Assert.Equal("Voucher lines: you have no right to change", Messages(Post(Post(cPage, "EDIT", "UPDATE"), "SAVE", "VIEW")));
            Assert.Equal("Voucher lines: you have no right to delete", Messages(Post(cPage, "DELETE", "VIEW")));
            // For NOBODY even the view is refused, and no line value reaches the page.
            cPage = Page("ZZLiveBlock=NOBODY&UID02205A.XAR_NO=AR0001");
            Assert.Equal("Voucher lines: you have no right to see it", Messages(cPage));
            Assert.Equal("", Field(cPage, "Txt_ARVDTLM_AR_DT"));
            Assert.Equal("3|2000.00", Sql("SELECT CONCAT(COUNT(*), '|', SUM(AR_CCY_AMT)) FROM ARVDTLM WHERE AR_NO = 'AR0001'"));
        }

        [Fact]
        public void SecurityCodesKeepLinesOfOtherCodesOutOfReachAndStampNewLines()
        {
            // DEMO is limited to HK and D00000000002 is moved to US, so NEXT from the first line
            // skips to D00000000003, and a line added then is stamped HK.
            Sql("UPDATE ZZDATAAUTH SET SECURITY_CODE1 = 'HK' WHERE LOGON_ID = 'DEMO';"
                + " UPDATE ARVDTLM SET ZSECURITY_CODE1 = 'US' WHERE AR_DT = 'D00000000002'");
            string cPage = Post(Page(OPEN), "NEXT", "VIEW");
            Assert.Equal("D00000000003", Field(cPage, "Txt_ARVDTLM_AR_DT"));
            Post(Post(cPage, "NEW", "ADDNEW", "Txt_ARVDTLM_ACC_CODE=1100"), "SAVE", "VIEW", "Txt_ARVDTLM_AR_CCY_AMT=5");
            Assert.Equal("HK", Sql("SELECT ZSECURITY_CODE1 FROM ARVDTLM WHERE AR_DT = 'D00000000006'"));
        }

        [Fact]
        public void DescendingOrderSettingBrowsesFromTheLastKey()
        {
            // With ascending order off the first line is the highest key; NEXT goes down and PREV
            // back up.
            Sql("UPDATE ZZSETTINGM SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZOrderByAsc'");
            string cPage = Page(OPEN);
            Assert.Equal("D00000000003", Field(cPage, "Txt_ARVDTLM_AR_DT"));
            cPage = Post(cPage, "NEXT", "VIEW");
            Assert.Equal("D00000000002", Field(cPage, "Txt_ARVDTLM_AR_DT"));
            Assert.Equal("D00000000003", Field(Post(cPage, "PREV", "VIEW"), "Txt_ARVDTLM_AR_DT"));
        }

        [Fact]
        public void GridShowsThePageOfRowsThatHoldsTheLineShown()
        {
            // Seventeen lines E00000000004 to E00000000020 join the three seeded ones; with pages
            // of five, E00000000018 is row 18 of 20, so the page shown is rows 16 to 20 with that
            // row as pointer.
            Sql("INSERT INTO ARVDTLM (AR_DT, AR_NO, SERIAL_NO, SIGN_CODE) SELECT CONCAT('E', LPAD(seq, 11, '0')), 'AR0001', seq, 'D' FROM seq_4_to_20");
            string cPage = Page(OPEN + "&lnk_ARVDTLM_AR_DT=E00000000018");
            Assert.Equal(new[] { "E00000000016", "E00000000017", "E00000000018", "E00000000019", "E00000000020" }, Grid(cPage));
            Assert.Contains("class=\"ZZPointer\"><td>E00000000018", cPage);
        }

        [Fact]
        public void RollBackLeavesNoRowAndWorkAfterCommitGoesOnInANewTransaction()
        {
            // T1 is rolled back, T2 committed, and T3 saved after the commit but closed without
            // one, so only T2 is stored; reading after Close still works and sets Verified only
            // for the row found.
            Assert.Equal("False True", Call(() =>
            {
                StreamContext objTrans = new StreamContext(ZZGeneral.DbName());
                objTrans.Writeable = true;
                objTrans.SaveChanges(new ARVDTLMEntity { AR_DT = "T1", AR_NO = "AR0001" });
                objTrans.RollBack();
                objTrans.SaveChanges(new ARVDTLMEntity { AR_DT = "T2", AR_NO = "AR0001" });
                objTrans.Commit();
                objTrans.SaveChanges(new ARVDTLMEntity { AR_DT = "T3", AR_NO = "AR0001" });
                objTrans.Close();
                ARVDTLMEntity objFirst = new ARVDTLMEntity { AR_DT = "T1" };
                ARVDTLMEntity objSecond = new ARVDTLMEntity { AR_DT = "T2" };
                objTrans.RetrieveEntity(objFirst);
                objTrans.RetrieveEntity(objSecond);
                objTrans.Close();
                return objFirst.Verified + " " + objSecond.Verified;
            }));
            Assert.Equal("T2", Sql("SELECT GROUP_CONCAT(AR_DT) FROM ARVDTLM WHERE AR_DT LIKE 'T%'"));
        }

        [Fact]
        public void KeyLibNumbersSerialsPerVoucherAndNeverRepeatsALineKey()
        {
            // AR0002, holding two lines, gives serial 3 twice because getSerial saves nothing
            // between calls, and AR0009, with no lines, gives 1, while the line key rises 6, 7, 8
            // across every voucher.
            Assert.Equal("3 D00000000006, 3 D00000000007, 1 D00000000008", Call(() =>
            {
                ZZHDKeyLib objKeyLib = new ZZHDKeyLib();
                objKeyLib.Trans = new StreamContext(ZZGeneral.DbName());
                objKeyLib.PREFIX_CODE = "UID02205B";
                string cKeys = "";
                foreach (string cVoucher in new[] { "AR0002", "AR0002", "AR0009" })
                {
                    objKeyLib.LNK_COLUMN("AR_NO", cVoucher);
                    objKeyLib.getSerial("ARVDTLM");
                    cKeys += (cKeys == "" ? "" : ", ") + objKeyLib.LAST_NO + " " + objKeyLib.DT_NO;
                }
                return cKeys;
            }));
        }
    }
}
