/*
 * Table-driven checks of the report and sync SOAP methods. Each Reports row names a method, its
 * raw body XML, a column, and the comma-joined values that column must hold, read from fiscal year
 * 951597510057. The Totals rows check the count that the SyncTotalRecord methods put under Sum
 * TotalRecord. A last test sends a report code the service does not know.
 */
using System.Xml.Linq;
using Xunit;
using static ReportingWebService.Tests.Soap;

namespace ReportingWebService.Tests
{
    // The report and sync jobs, read from the accounting service's stand-in. No test stores into this fiscal year.
    [Collection("service")]
    public class ReportTests
    {
        private const string FiscalYear = "951597510057";
        /// <summary>
        /// Prefixes almost every body. GetDatabases and GetCurrentDatabases take none; the current
        /// database is 951597510058, the year DataMapTests sends by default.
        /// </summary>
        private static readonly string Year = E("FiscalYear", FiscalYear);
        private readonly ServiceFixture _Service;

        public ReportTests(ServiceFixture service)
        {
            _Service = service;
        }

        /// <summary>
        /// Expected values are whole pages in order, so a change to paging, filtering or sort order
        /// shows up here. Report 504102 holds items 1011 to 1014, 100111 and 100112, six in all,
        /// matching its Totals row. With both Parent pairs on Code, GetReportTestMarketer answers
        /// the span 1012 to 1014. Page 2 of size 2 under Code DESC in
        /// GetDataTablesAssistantRestaurant gives 1012 and then 1011.
        /// </summary>
        public static TheoryData<string, string, string, string> Reports => new TheoryData<string, string, string, string>
        {
            { "GetDatabases", "", "DatabaseName", "951597510057,951597510058" },
            { "GetCurrentDatabases", "", "DatabaseName", "951597510058" },
            { "GetTestItemRestaurant", Year, "Code", "1011,1012,1013" },
            { "GetDataTablesAssistantRestaurant", Year + E("ReportCode", "504321") + E("PageSize", 2) + E("PageIndex", 2) + "<SearchFields>" + Field("Mode", 2, 5, 1) + "</SearchFields><Orderbys>" + Orderby("Code", "DESC") + "</Orderbys>" + E("IMEI", 1), "Code", "1012,1011" },
            { "GetDataTablesAssistantSale", Year + E("ReportCode", "504102") + E("PageSize", 10) + E("PageIndex", 1) + "<SearchFields>" + Field("Price", 5, 5, 5000) + "</SearchFields>" + E("IMEI", 1), "Code", "1011,100111,100112" },
            { "GetOrderAssistantRestaurant", Year + E("UserID", 1) + E("TableNumber", 5) + E("OperationCode", 10) + E("IMEI", 1), "ItemCode", "1011,1013" },
            { "GetReportTestMarketer", Year + E("ReportCode", "504102") + E("ParentColumn1", "Code") + E("ParentValue1", "1012") + E("ParentColumn2", "Code") + E("ParentValue2", "1014"), "Code", "1012,1013,1014" },
            { "GetReportTestAssistantSale", Year + E("ReportCode", "504102") + E("ParentColumn1", "GroupCode") + E("ParentValue1", "10") + E("ParentColumn2", "UserID") + E("ParentValue2", "1"), "Code", "1011,1012" },
            { "GetReportTestAssistantRestaurant", Year + E("ReportCode", "504321") + E("search", "KE"), "Code", "1011,1014" },
            { "GetReportTestDashbaoard", Year + E("ReportCode", "504101") + E("ParentColumn1", "ID_Level1") + E("ParentValue1", "7") + E("ParentColumn2", ""), "Code", "120001005,120001006" },
            { "SyncTablesMarketerFennotro", Year + E("ReportCode", "504101") + E("PageSize", 10) + E("PageIndex", 1) + E("DateTraking", "2020-01-10 12:00:00"), "Code", "120001006,120001007" },
            { "SyncTablesNewMarketerFennotro", Year + E("ReportCode", "504102") + E("PageSize", 2) + E("PageIndex", 2) + E("TrakingNumber", 1), "Code", "1014,100111" },
            { "SyncTablesNewMarketerFennotroTest", Year + E("ReportCode", "504101") + E("Page", 1), "Code", "120001005,120001006,120001007" },
            { "SyncTablesAssistantSaleOffline", Year + E("ReportCode", "504102") + E("PageSize", 10) + E("PageIndex", 1) + E("DateTraking", "") + E("IMEI", 1) + E("UserID", 2), "Code", "1014,100112" },
            { "SyncTablesNewAssistantSaleOffline", Year + E("ReportCode", "504102") + E("PageSize", 10) + E("PageIndex", 1) + E("TrakingNumber", 3) + E("IMEI", 1) + E("UserID", 1), "Code", "100111" },
            { "SyncTablesCRMSMS", Year + E("ReportCode", "504101") + E("PageSize", 10) + E("PageIndex", 1) + E("DateTraking", "") + E("IMEI", 1) + E("UserID", 2), "Code", "120001007" },
            { "SyncTablesNewCRMSMS", Year + E("ReportCode", "504101") + E("PageSize", 10) + E("PageIndex", 1) + E("TrakingNumber", 1) + E("IMEI", 1), "Code", "120001006,120001007" },
        };

        [Theory]
        [MemberData(nameof(Reports))]
        public void ReportJobAnswersThePageOfItsFilteredRows(string method, string body, string column, string expected)
        {
            // Result must be true before the column is compared, and the reply's messages become
            // the failure text.
            XElement result = _Service.Call(method, body);
            Assert.True(result.Result(), result.Messages());
            Assert.Equal(expected, string.Join(",", result.Column(column)));
        }

        /// <summary>
        /// Each row's last value is the count the method must report. The 3 for
        /// SyncTotalRecordNewMarketerFennotroTest on 504101 matches the three customers that
        /// SyncTablesNewMarketerFennotroTest lists. An empty DateTraking on 504102 counts all six
        /// of its items.
        /// </summary>
        public static TheoryData<string, string, string> Totals => new TheoryData<string, string, string>
        {
            { "SyncTotalRecordAssistantSaleOffline", Year + E("ReportCode", "504102") + E("ColumnName", "*") + E("DateTraking", "") + E("IMEI", 1) + E("UserID", 1), "4" },
            { "SyncTotalRecordCRMSMS", Year + E("ReportCode", "504101") + E("ColumnName", "Code") + E("DateTraking", "2020-01-11 00:00:00") + E("IMEI", 1), "2" },
            { "SyncTotalRecordNewAssistantSaleOffline", Year + E("ReportCode", "504102") + E("ColumnName", "*") + E("TrakingNumber", 4) + E("IMEI", 1), "2" },
            { "SyncTotalRecordNewCRMSMS", Year + E("ReportCode", "504101") + E("ColumnName", "*") + E("TrakingNumber", -1) + E("IMEI", 1) + E("UserID", 1), "2" },
            { "SyncTotalRecordMarketerFennotro", Year + E("ReportCode", "504102") + E("ColumnName", "*") + E("DateTraking", ""), "6" },
            { "SyncTotalRecordNewMarketerFennotro", Year + E("ReportCode", "504101") + E("ColumnName", "*") + E("TrakingNumber", 2), "1" },
            { "SyncTotalRecordNewMarketerFennotroTest", Year + E("ReportCode", "504101"), "3" },
        };

        [Theory]
        [MemberData(nameof(Totals))]
        public void SyncTotalRecordJobAnswersTheCountInDataSumWithoutRows(string method, string body, string expected)
        {
            XElement result = _Service.Call(method, body);
            Assert.True(result.Result(), result.Messages());
            Assert.Equal(expected, result.Sum("TotalRecord"));
            // Total methods answer only the count, so Data must be absent, not merely empty.
            Assert.Null(result.Element(ServiceFixture.Ns + "Data"));
        }

        [Fact]
        public void UnknownReportCodeAnswersFalseWithAMessageNamingIt()
        {
            // Report code 999999 is unknown to the service. The reply must be false, and its
            // messages must name the code.
            XElement result = _Service.Call("GetDataTablesAssistantSale", Year + E("ReportCode", "999999") + E("PageSize", 10) + E("PageIndex", 1) + E("IMEI", 1));
            Assert.False(result.Result());
            Assert.Contains("999999", result.Messages());
        }
    }
}
