/*
 * Four entity classes derive from EntityObject, one row each. String properties start as "" and
 * numbers as zero, so a new entity has no null strings. ARVDTLMEntity reuses column names from the
 * other three: AR_NO, CCY_CODE with XCHG_RATE, and ACC_CODE with SIGN_CODE.
 */
using System;
using Dot.StreamObject;

// The tables the panel reads and writes: an entity maps the table of its name, a property its column.
namespace Ixlelin.Entity
{
    public class ARVDTLMEntity : EntityObject
    {
        public string AR_DT { get; set; } = "";
        public string AR_NO { get; set; } = "";
        /// <summary>
        /// SERIAL_NO defaults to 0 until it is set.
        /// </summary>
        public int SERIAL_NO { get; set; }
        public string CCY_CODE { get; set; } = "";
        public decimal XCHG_RATE { get; set; }
        public string ACC_CODE { get; set; } = "";
        public string SIGN_CODE { get; set; } = "";
        public decimal AR_CCY_AMT { get; set; }
        public decimal AR_DET_AMT { get; set; }
        public string AR_RMKS { get; set; } = "";
        /// <summary>
        /// ZADD_DATE and ZCHG_DATE stay DateTime.MinValue until set, and XConvert.ToDateTimeString
        /// writes that value as "".
        /// </summary>
        public DateTime ZADD_DATE { get; set; }
        public string ZADD_USER { get; set; } = "";
        public DateTime ZCHG_DATE { get; set; }
        public string ZCHG_USER { get; set; } = "";
        public string ZSECURITY_CODE1 { get; set; } = "";
        public string ZSECURITY_CODE2 { get; set; } = "";
        public string ZSECURITY_CODE3 { get; set; } = "";
        public string ZSECURITY_CODE4 { get; set; } = "";
        public string ZSECURITY_CODE5 { get; set; } = "";
        public string ZSECURITY_CODE6 { get; set; } = "";
        public int ZSECURITY_RIGHT { get; set; }
    }

    public class ARVHDTMEntity : EntityObject
    {
        public string AR_NO { get; set; } = "";
        public string ODTP_STATUS { get; set; } = "";
    }

    public class CCYRTBMEntity : EntityObject
    {
        public string CCY_CODE { get; set; } = "";
        public decimal XCHG_RATE { get; set; }
    }

    public class ACCDTBMEntity : EntityObject
    {
        public string ACC_CODE { get; set; } = "";
        public string ACC_NAME01 { get; set; } = "";
        public string SIGN_CODE { get; set; } = "";
    }
}
