/*
 * Drives the four GetReport* SOAP methods through the shipped data map, which decides for each
 * report ID whether rows come from a branch's SQL database or from the accounting service. Every
 * request goes through Report, which builds the body in a fixed element order, so each test
 * changes only the branch, report, paging, search fields, orderings, column totals or fiscal year.
 * Two tests swap the map file at _Service.MapPath and restore it in a finally block. The shared
 * "service" collection makes xUnit run these tests one after another with the other classes that
 * use the same service. The Operators table lists which seeded rows each of the ten search
 * operators must return.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using localhost;
using Xunit;
using static ReportingWebService.Tests.Soap;

namespace ReportingWebService.Tests
{
    // The GetReport* jobs through the shipped data map: SQL reports on the SQL Server stand-in, service reports on the accounting stand-in.
    [Collection("service")]
    public class DataMapTests
    {
        /// <summary>
        /// Branch and report IDs as the map names them. CurrentBranch and Sql2000Branch must answer
        /// the same rows, and ItemsReport is the report these tests read through the accounting
        /// service.
        /// </summary>
        private const string CurrentBranch = "b2000000-0000-4000-8000-000000000001";
        private const string Sql2000Branch = "b2000000-0000-4000-8000-000000000002";
        private const string SaleInvoiceReport = "a1000000-0000-4000-8000-000000000001";
        private const string CustomerBalanceReport = "a1000000-0000-4000-8000-000000000002";
        private const string ItemsReport = "a1000000-0000-4000-8000-000000000003";
        private readonly ServiceFixture _Service;

        public DataMapTests(ServiceFixture service)
        {
            _Service = service;
        }

        /// <summary>
        /// Every body carries the same elements in the same order, and the three list wrappers are
        /// present even when empty. Only methods whose names do not end in Fennotro get an IMEI, so
        /// GetReportAssistantSale sends IMEI 1 and GetReportDashboardFennotro sends none. Year is
        /// fixed at 1398, and fiscalYear is the last parameter so a test can replace it without
        /// naming the others.
        /// </summary>
        private XElement Report(string method, string branch, string report, int pageSize, int pageIndex, string searchFields = "", string orderbys = "", string clumnSums = "", string fiscalYear = "951597510058") =>
            _Service.Call(method, E("CustomerBranchID", branch) + E("FiscalYear", fiscalYear) + E("Year", 1398) + E("ReportID", report) + E("PageSize", pageSize) + E("PageIndex", pageIndex)
                + "<SearchFields>" + searchFields + "</SearchFields><Orderbys>" + orderbys + "</Orderbys><ClumnSums>" + clumnSums + "</ClumnSums>" + (method.EndsWith("Fennotro") ? "" : E("IMEI", 1)));

        [Theory]
        [InlineData("GetReportDashboardFennotro")]
        [InlineData("GetReportMarketerFennotro")]
        [InlineData("GetReportAssistantRestaurant")]
        [InlineData("GetReportAssistantSale")]
        public void GetReportAnswersASqlReportFromTheBranchAndAServiceReportFromTheService(string method)
        {
            // Pages are one-based. The seeded invoice IDs run from 3 to 10, so page 2 of size 3
            // skips 3, 4 and 5 and answers 6, 7 and 8.
            XElement sql = Report(method, CurrentBranch, SaleInvoiceReport, 3, 2);
            Assert.True(sql.Result(), sql.Messages());
            Assert.Equal("6,7,8", string.Join(",", sql.Column("ID")));

            // Field takes a column, an operation, a data type and one or more values. Here
            // operation 2 (Equally) is given two GroupCode values, 10 and 20, and page 2 of size 2
            // under Price DESC must give codes 1011 and 1012.
            XElement service = Report(method, CurrentBranch, ItemsReport, 2, 2, Field("GroupCode", 2, 5, 10, 20), Orderby("Price", "DESC"));
            Assert.True(service.Result(), service.Messages());
            Assert.Equal("1011,1012", string.Join(",", service.Column("Code")));
        }

        [Fact]
        public void ServiceReportFillsTheColumnTotalsOverAllItsRows()
        {
            // Operations 1, 2 and 3 are Sum, Average and Count in EnColumnTotalOperation's
            // numbering. Each total is named by its AsColumnName, which lets result.Sum read it
            // back.
            string sums = string.Concat(new[] { (1, "Sum"), (2, "Average"), (3, "Count") }.Select(s => "<ColumnTotalOperation>" + E("ColumnName", "Price") + E("AsColumnName", s.Item2) + E("Operation", s.Item1) + "</ColumnTotalOperation>"));
            // The page size is 1, yet Count is 2, so the totals cover every row with GroupCode 20
            // and not just the page. For example, 210000 spread over 2 rows averages 105000.
            XElement result = Report("GetReportMarketerFennotro", CurrentBranch, ItemsReport, 1, 1, Field("GroupCode", 2, 5, 20), "", sums);
            Assert.Equal(new[] { "210000", "105000", "2" }, new[] { result.Sum("Sum"), result.Sum("Average"), result.Sum("Count") });
        }

        /// <summary>
        /// Operation numbers 0 to 9 follow the service's operator order: Like, NotLike, Equally,
        /// MoreEqual, LessEqual, More, Less, NotEqual, IsNull, IsNotNull. The rows cross-check each
        /// other. MoreEqual 5 adds ID 9 to More 5's IDs 4, 6 and 8, so row 9 holds amount 5. IsNull
        /// and IsNotNull between them split IDs 3 to 10.
        /// </summary>
        public static TheoryData<int, object, string> Operators => new TheoryData<int, object, string>
        {
            { 0, "ake", "6" },
            { 1, "e", "5,9,10" },
            { 2, 3, "3" },
            { 3, 5, "4,6,8,9" },
            { 4, 2, "7,10" },
            { 5, 5, "4,6,8" },
            { 6, 4, "3,7,10" },
            { 7, 1, "3,4,5,6,8,9,10" },
            { 8, "", "4,6,8,10" },
            { 9, "", "3,5,7,9" },
        };

        [Theory]
        [MemberData(nameof(Operators))]
        public void SqlReportAppliesEachOperatorOfASearchField(int operation, object value, string ids)
        {
            // Like and NotLike test the text column ItemName, the null checks test Description,
            // and the comparisons test the numeric Amount. The value is empty for the null checks.
            string column = operation <= 1 ? "ItemName" : operation >= 8 ? "Description" : "Amount";
            XElement result = Report("GetReportDashboardFennotro", CurrentBranch, SaleInvoiceReport, 20, 1, Field(column, operation, 5, value));
            Assert.True(result.Result(), result.Messages());
            Assert.Equal(ids, string.Join(",", result.Column("ID")));
        }

        [Theory]
        [InlineData(SaleInvoiceReport, "CustomerName", "ID", 2)]
        [InlineData(CustomerBalanceReport, "Name", "Code", 1)]
        [InlineData(SaleInvoiceReport, "CustomerName", "Description", 1)]
        public void Sql2000BranchAnswersTheSameRowsAsTheCurrentBranch(string report, string column, string key, int pageIndex)
        {
            // One Equally search with two customer names and one descending order by the key
            // column, sent unchanged to both branches. The Description case orders by a column
            // that holds nulls in some seeded rows.
            string search = Field(column, 2, 2, "Sara Shop", "Dara Store");
            string order = Orderby(key, "DESC");
            XElement current = Report("GetReportAssistantSale", CurrentBranch, report, 2, pageIndex, search, order);
            XElement old = Report("GetReportAssistantSale", Sql2000Branch, report, 2, pageIndex, search, order);
            Assert.True(old.Result(), old.Messages());
            // NotEmpty keeps the comparison below from passing when both branches answer an empty
            // page.
            Assert.NotEmpty(old.Rows());
            Assert.Equal(current.Column(key), old.Column(key));
        }

        /// <summary>
        /// Each case puts a name containing a space in exactly one place: the search column, the
        /// order column or the fiscal year. The reply must be false and must quote that text. First
        /// finds it because the other two values never contain a space.
        /// </summary>
        [Theory]
        [InlineData("ID); DROP TABLE SaleInvoice; --", "ID", "951597510058")]
        [InlineData("ID", "ID desc, (SELECT 1)", "951597510058")]
        [InlineData("ID", "ID", "x' OR '1'='1")]
        public void NameThatIsSafeSqlNameRefusesAnswersFalseWithIt(string searchColumn, string orderColumn, string fiscalYear)
        {
            XElement result = Report("GetReportDashboardFennotro", CurrentBranch, SaleInvoiceReport, 5, 1, Field(searchColumn, 2, 5, 1), Orderby(orderColumn, "ASC"), "", fiscalYear);
            Assert.False(result.Result());
            Assert.Contains(new[] { searchColumn, orderColumn, fiscalYear }.First(name => name.Contains(' ')), result.Messages());
        }

        [Fact]
        public void BranchWhoseSqlServerDoesNotAnswerGivesTheDatabaseError()
        {
            // Decrypts the shipped map with key 123456 and points the first branch's connection at
            // port 1 on the local machine, where no server answers. It is then written back,
            // encrypted, under the same path.
            ServerValidate map = (ServerValidate)Encription.CreateDecriptFile(_Service.MapPath, typeof(ServerValidate), 123456);
            map.Customer.ListCustomerBranch[0].Connection.IP = "127.0.0.1,1";
            string shipped = _Service.MapPath + ".shipped";
            // The shipped file is moved aside rather than overwritten, so the finally block can
            // put it back over the edited copy, with overwrite on, even when an assertion fails.
            File.Move(_Service.MapPath, shipped);
            try
            {
                Encription.CreateEncriptFile(_Service.MapPath, map, 123456);
                XElement result = Report("GetReportAssistantRestaurant", CurrentBranch, SaleInvoiceReport, 5, 1);
                Assert.False(result.Result());
                Assert.NotEmpty(result.Messages());
                // A failed connection answers with messages and no Data element at all.
                Assert.Null(result.Element(ServiceFixture.Ns + "Data"));
            }
            finally
            {
                File.Move(shipped, _Service.MapPath, true);
            }
        }

        [Fact]
        public void MissingMapFileLeavesTheDataMapUnloaded()
        {
            string shipped = _Service.MapPath + ".shipped";
            File.Move(_Service.MapPath, shipped);
            try
            {
                // Without a map file the call yields null, rather than a reply whose Result is
                // false.
                Assert.Null(Report("GetReportMarketerFennotro", CurrentBranch, SaleInvoiceReport, 5, 1));
            }
            finally
            {
                // No overwrite flag is needed here, since nothing was written at MapPath while the
                // file was away.
                File.Move(shipped, _Service.MapPath);
            }
        }
    }
}
