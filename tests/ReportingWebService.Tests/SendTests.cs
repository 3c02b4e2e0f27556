/*
 * Sends orders, pays, cheques, vouchers, GPS points, customers and visits through the SOAP send
 * methods, then reads them back to show what was stored. Sends name the year in FiscalYearID and
 * reads in FiscalYear. Giving nearly every test a fresh year keeps exact row lists and order
 * numbers independent of what else ran. Order, Items, Pay, Cheque and Account build body
 * fragments, and Read filters a report code's rows on one column. The assertions pin down several
 * service rules: the first order in a fresh year gets number 2, a refused order leaves no rows, an
 * edit keeps its number and replaces the lines, and a tracking number limits a sync to later rows.
 */
using System;
using System.Xml.Linq;
using Xunit;
using static ReportingWebService.Tests.Soap;

namespace ReportingWebService.Tests
{
    // The send jobs, each into a fiscal year of its own, and the reads that show what they stored.
    [Collection("service")]
    public class SendTests
    {
        private readonly ServiceFixture _Service;

        public SendTests(ServiceFixture service)
        {
            _Service = service;
        }

        /// <summary>
        /// Each call makes a new OrderID, so repeated sends never share one. CustomerRecordID is
        /// the empty GUID, and the restaurant test passes customer code "0".
        /// </summary>
        private static string Order(string customerCode) =>
            "<order>" + E("OrderID", Guid.NewGuid()) + E("CustomerRecordID", Guid.Empty) + E("CustomerCode", customerCode) + E("CustomerName", "") + E("OrderDate", "1398/05/01")
            + E("Description", "test order") + E("OperationCode", 10) + E("StoreCode", "1") + E("PrintManual", "true") + "</order>";

        /// <summary>
        /// Every line is 2 units at 12000 and carries one serial, "SN-" followed by its item code,
        /// typed xsd:string inside an anyType element. The duplicate-serial test relies on that
        /// serial text.
        /// </summary>
        private static string Items(params string[] itemCodes) =>
            "<orderItems>" + string.Concat(Array.ConvertAll(itemCodes, code => "<ClassOrderItem>" + E("OrderItemID", Guid.NewGuid()) + E("ItemCode", code) + E("Total", 2) + E("UnitPrice", 12000)
                + "<Serials><anyType xsi:type=\"xsd:string\">SN-" + code + "</anyType></Serials></ClassOrderItem>")) + "</orderItems>";

        /// <summary>
        /// Pay and Cheque tie the document to the order ID they are given. The tests that send a
        /// document alone pass the empty GUID.
        /// </summary>
        private static string Pay(string orderID) =>
            E("PayID", Guid.NewGuid()) + E("OrderID", orderID) + E("CustomerCode", "120001006") + E("DateReg", "1398/05/01") + E("PayType", 1) + E("Price", 5000) + E("Description", "pay");

        private static string Cheque(string orderID) =>
            E("ChequeID", Guid.NewGuid()) + E("OrderID", orderID) + E("CustomerCode", "120001006") + E("DateReg", "1398/05/01") + E("ChequeDate", "1398/06/01") + E("ChequeNumber", "12345")
            + E("AccountNo", "77") + E("Bank", "Melli") + E("ChequeType", 1) + E("Price", 7000) + E("Description", "cheque");

        private static string Account(Guid recordID, string name) =>
            "<accountDetails><ClassAccountDetail>" + E("RecordID", recordID) + E("CustomerName", name) + E("Address", "Qom") + E("Phone", "025") + E("Mobile", "0912") + "</ClassAccountDetail></accountDetails>";

        // The rows of a store table (a report code) whose column equals the value, read through GetDataTablesAssistantSale.
        private XElement Read(string fiscalYear, string reportCode, string column, object value) =>
            _Service.Call("GetDataTablesAssistantSale", E("FiscalYear", fiscalYear) + E("ReportCode", reportCode) + E("PageSize", 50) + E("PageIndex", 1)
                + "<SearchFields>" + Field(column, 2, value is int ? 5 : 2, value) + "</SearchFields>" + E("IMEI", 1));

        [Fact]
        public void SendOrderMarketerFennotroShowsItsLinesInSyncMarketerFactorAboveTheTrackingNumber()
        {
            string year = E("FiscalYearID", "fy-marketer-order");
            // In a fresh year this first order gets number 2, and its two lines are stored in the
            // order Items lists them.
            XElement sent = _Service.Call("SendOrderMarketerFennotro", year + E("MarketerCode", 9) + Order("120001006") + Items("1011", "1012"));
            Assert.True(sent.Result(), sent.Messages());
            Assert.Equal(2, sent.Number());

            XElement all = _Service.Call("SyncMarketerFactorTest", year + E("MarketerCode", 9) + E("PageSize", 10) + E("PageIndex", 1));
            Assert.Equal("1011,1012", string.Join(",", all.Column("ItemCode")));

            XElement above = _Service.Call("SyncMarketerFactor", year + E("MarketerCode", 9) + E("PageSize", 10) + E("PageIndex", 1)
                + "<ParameterTracks><ClassParameterTrack>" + E("Code", "504269") + E("TrackingNumber", all.Column("TrakingNumber")[0]) + "</ClassParameterTrack></ParameterTracks>");
            Assert.Equal("1012", string.Join(",", above.Column("ItemCode")));
            Assert.Equal("1", above.Sum("TotalRecord"));
        }

        [Fact]
        public void SendPayAndChequeMarketerFennotroShowInSyncMarketerVoucher()
        {
            string year = E("FiscalYearID", "fy-marketer-documents");
            // The pay is sent with its Description element cut out, and still succeeds. The empty
            // GUID ties neither document to an order.
            XElement pay = _Service.Call("SendPayMarketerFennotro", year + E("MarketerCode", 9) + "<pay>" + Pay(Guid.Empty.ToString()).Replace(E("Description", "pay"), "") + "</pay>");
            Assert.True(pay.Result(), pay.Messages());
            Assert.True(_Service.Call("SendChequeMarketerFennotro", year + E("MarketerCode", 9) + "<cheque>" + Cheque(Guid.Empty.ToString()) + "</cheque>").Result());

            // The voucher sync reads the year from FiscalYear, not FiscalYearID as the sends do.
            XElement all = _Service.Call("SyncMarketerVoucherTest", E("FiscalYear", "fy-marketer-documents") + E("MarketerCode", 9) + E("PageSize", 10) + E("PageIndex", 1));
            Assert.Equal("Pay,Cheque", string.Join(",", all.Column("DocType")));
            XElement above = _Service.Call("SyncMarketerVoucher", E("FiscalYear", "fy-marketer-documents") + E("MarketerCode", 9) + E("PageSize", 10) + E("PageIndex", 1)
                + "<ParameterTracks><ClassParameterTrack>" + E("Code", "504274") + E("TrackingNumber", all.Column("TrakingNumber")[0]) + "</ClassParameterTrack></ParameterTracks>");
            Assert.Equal("Cheque", string.Join(",", above.Column("DocType")));
            // Marketer 8 sent nothing, so its count is 0; the documents are filtered by marketer.
            Assert.Equal("0", _Service.Call("SyncMarketerVoucherTest", E("FiscalYear", "fy-marketer-documents") + E("MarketerCode", 8) + E("PageSize", 10) + E("PageIndex", 1)).Sum("TotalRecord"));
        }

        [Fact]
        public void SendOrderAssistantSaleOfflineStoresTheOrderWithItsPaysAndCheques()
        {
            Guid orderID = Guid.NewGuid();
            // The pay and the cheque name the same new order ID. All three are then found by the
            // order number in the reply: lines under 504269, documents under 504274.
            XElement sent = _Service.Call("SendOrderAssistantSaleOffline", E("FiscalYearID", "fy-sale-offline") + E("MarketerCode", 3) + Order("120001006")
                + Items("100111") + "<pays><ClassPay>" + Pay(orderID.ToString()) + "</ClassPay></pays><cheques><ClassCheque>" + Cheque(orderID.ToString()) + "</ClassCheque></cheques>" + E("IMEI", 1));
            Assert.True(sent.Result(), sent.Messages());
            Assert.Equal("100111", string.Join(",", Read("fy-sale-offline", "504269", "Order_No", (int)sent.Number()).Column("ItemCode")));
            Assert.Equal("Pay,Cheque", string.Join(",", Read("fy-sale-offline", "504274", "Order_No", (int)sent.Number()).Column("DocType")));
        }

        [Fact]
        public void OrderWithAnItemCodeNotInTheItemsTableIsRefusedAndNotStored()
        {
            XElement sent = _Service.Call("SendOrderAssistantSaleOffline", E("FiscalYearID", "fy-refused") + E("MarketerCode", 3) + Order("120001006") + Items("1011", "999") + E("IMEI", 1));
            Assert.False(sent.Result());
            Assert.Contains("999", sent.Messages());
            // Order number 2 is the number the first order of a fresh year would get, so finding
            // no row there shows nothing was stored.
            Assert.Empty(Read("fy-refused", "504268", "Order_No", 2).Rows());
        }

        [Fact]
        public void SendOrderAssistantSaleStoresSerialsThatCheckDuplicateSaleAssistantFinds()
        {
            string body = E("UserID", 2) + E("IsEdit", "false") + E("OperationCode", 10) + E("FactorNO", 0) + Order("120001007") + Items("100112") + E("IMEI", 1);
            XElement sent = _Service.Call("SendOrderAssistantSale", E("FiscalYearID", "fy-serials") + body);
            Assert.True(sent.Result(), sent.Messages());

            // The same serial is a duplicate under item 100112 but not under 100111, so the check
            // goes by item code and serial together.
            XElement duplicate = _Service.Call("CheckDuplicateSaleAssistant", E("FiscalYear", "fy-serials") + E("ItemCode", 100112) + E("Serial", "SN-100112") + E("IMEI", 1));
            Assert.Equal("True", duplicate.Column("Duplicate")[0]);
            XElement other = _Service.Call("CheckDuplicateSaleAssistant", E("FiscalYear", "fy-serials") + E("ItemCode", 100111) + E("Serial", "SN-100112") + E("IMEI", 1));
            Assert.Equal("False", other.Column("Duplicate")[0]);
        }

        [Fact]
        public void SendOrderAssistantRestaurantShowsAtItsTableAndAnEditReplacesItUnderItsNumber()
        {
            string year = E("FiscalYearID", "fy-restaurant");
            // The read names the same user, table 8 and operation code that the send used.
            string read = E("FiscalYear", "fy-restaurant") + E("UserID", 4) + E("TableNumber", 8) + E("OperationCode", 10) + E("IMEI", 1);
            XElement sent = _Service.Call("SendOrderAssistantRestaurant", year + E("UserID", 4) + E("TableNumber", 8) + E("IsEdit", "false") + E("OperationCode", 10) + E("FactorNO", 0) + Order("0") + Items("1011") + E("IMEI", 1));
            Assert.True(sent.Result(), sent.Messages());
            Assert.Equal("1011", string.Join(",", _Service.Call("GetOrderAssistantRestaurant", read).Column("ItemCode")));

            XElement edited = _Service.Call("SendOrderAssistantRestaurant", year + E("UserID", 4) + E("TableNumber", 8) + E("IsEdit", "true") + E("OperationCode", 10) + E("FactorNO", sent.Number()) + Order("0") + Items("1012", "1013") + E("IMEI", 1));
            Assert.True(edited.Result(), edited.Messages());
            Assert.Equal(sent.Number(), edited.Number());
            Assert.Equal("1012,1013", string.Join(",", _Service.Call("GetOrderAssistantRestaurant", read).Column("ItemCode")));
        }

        [Fact]
        public void EditOfAnOrderNotStoredIsRefused()
        {
            // Factor 99 was never stored in this fresh year, so the edit fails and the message
            // names 99.
            XElement edited = _Service.Call("SendOrderAssistantSale", E("FiscalYearID", "fy-edit-missing") + E("UserID", 2) + E("IsEdit", "true") + E("OperationCode", 10) + E("FactorNO", 99) + Order("120001007") + Items("1011") + E("IMEI", 1));
            Assert.False(edited.Result());
            Assert.Contains("99", edited.Messages());
        }

        [Fact]
        public void TestOrderRestaurantShowsAtItsTable()
        {
            // TestOrderRestaurant takes only a table number, and its order is read back from year
            // 951597510058. Contains is used because that year is shared and other lines may sit
            // at table 9.
            XElement sent = _Service.Call("TestOrderRestaurant", E("TableNumber", 9) + E("IMEI", 1));
            Assert.True(sent.Result(), sent.Messages());
            XElement open = _Service.Call("GetOrderAssistantRestaurant", E("FiscalYear", "951597510058") + E("UserID", 1) + E("TableNumber", 9) + E("OperationCode", 10) + E("IMEI", 1));
            Assert.Contains("1011", open.Column("ItemCode"));
        }

        [Fact]
        public void TestSaveOrderWebAssistantStoresItsLinesPayAndCost()
        {
            // The service builds this whole order itself. As the first order in its year it gets
            // number 2, with two lines, a pay document and a cost document.
            XElement sent = _Service.Call("TestSaveOrderWebAssistant", E("FiscalYearID", "fy-web"));
            Assert.True(sent.Result(), sent.Messages());
            Assert.Equal(2, sent.Number());
            Assert.Equal("100111,100112", string.Join(",", Read("fy-web", "504269", "Order_No", 2).Column("ItemCode")));
            Assert.Equal("Pay,Cost", string.Join(",", Read("fy-web", "504274", "Order_No", 2).Column("DocType")));
        }

        /// <summary>
        /// Each row sends one document outside any order. The voucher pair balances under voucher
        /// number 31: 900 debit on 110001 and 900 credit on customer 120001006.
        /// </summary>
        public static TheoryData<string, string, string> Documents => new TheoryData<string, string, string>
        {
            { "SendPayAssistantSaleOffline", "<pay>" + Pay(Guid.Empty.ToString()) + "</pay>", "Pay" },
            { "SendChequeAssistantSaleOffline", "<cheque>" + Cheque(Guid.Empty.ToString()) + "</cheque>", "Cheque" },
            { "SendVoucherAssistantSaleOffline", "<vouchers><ClassVoucher>" + E("RecordID", Guid.NewGuid()) + E("Date", "1398/05/02") + E("VoucherNo", 31) + E("VoucherIndex", 1) + E("AccountCode", "110001") + E("Debtor", 900) + "</ClassVoucher>"
                + "<ClassVoucher>" + E("RecordID", Guid.NewGuid()) + E("Date", "1398/05/02") + E("VoucherNo", 31) + E("VoucherIndex", 2) + E("AccountCode", "120001006") + E("Creditor", 900) + "</ClassVoucher></vouchers>", "Voucher,Voucher" },
        };

        [Theory]
        [MemberData(nameof(Documents))]
        public void DocumentSentAloneIsStoredUnderAnOrderNumber(string method, string document, string docTypes)
        {
            // A separate fiscal year for each method keeps the three rows apart. Each document
            // then turns up under the order number in the reply.
            XElement sent = _Service.Call(method, E("FiscalYearID", "fy-" + method) + E("MarketerCode", 3) + document + E("IMEI", 1));
            Assert.True(sent.Result(), sent.Messages());
            Assert.Equal(docTypes, string.Join(",", Read("fy-" + method, "504274", "Order_No", (int)sent.Number()).Column("DocType")));
        }

        [Theory]
        [InlineData("SendMarketerGPSPoint")]
        [InlineData("SendGPSPoint")]
        public void GPSPointsAreStored(string method)
        {
            // One point at latitude 35.7. It is read back from 504103 by marketer code 12 and must
            // show 35.7 in the Lat column.
            XElement sent = _Service.Call(method, E("FiscalYearID", "fy-" + method) + E("MarketerCode", 12) + "<gpsPoints><ClassGPSPoint>" + E("Latitude", 35.7) + E("Longitude", 51.4) + E("Provider", "gps")
                + E("TimePoint", "2020-02-01 10:00:00") + E("Accuracy", 5) + E("Distance", 0) + "</ClassGPSPoint></gpsPoints>");
            Assert.True(sent.Result(), sent.Messages());
            Assert.Equal("35.7", string.Join(",", Read("fy-" + method, "504103", "MarketerCode", 12).Column("Lat")));
        }

        [Fact]
        public void SendCustomerAssistantSaleOfflineAddsThenUpdatesACustomerThatTheCustomersSyncShows()
        {
            Guid recordID = Guid.NewGuid();
            // A sync from tracking number 3 in a fresh year, so the first send shows up as a new
            // row.
            string sync = E("FiscalYear", "fy-customers") + E("ReportCode", "504101") + E("PageSize", 10) + E("PageIndex", 1) + E("TrakingNumber", 3) + E("IMEI", 1);
            Assert.True(_Service.Call("SendCustomerAssistantSaleOffline", E("FiscalYearID", "fy-customers") + Account(recordID, "New Shop")).Result());
            XElement added = _Service.Call("SyncTablesNewAssistantSaleOffline", sync);
            Assert.Equal("New Shop", string.Join(",", added.Column("Name")));

            Assert.True(_Service.Call("SendCustomerAssistantSaleOffline", E("FiscalYearID", "fy-customers") + Account(recordID, "Renamed Shop")).Result());
            // The second send reuses the RecordID, so it updates rather than adds. Asking for rows
            // after the first row's tracking number returns the renamed row with the same Code.
            XElement updated = _Service.Call("SyncTablesNewAssistantSaleOffline", sync.Replace(E("TrakingNumber", 3), E("TrakingNumber", added.Column("TrakingNumber")[0])));
            Assert.Equal("Renamed Shop", string.Join(",", updated.Column("Name")));
            Assert.Equal(added.Column("Code"), updated.Column("Code"));
        }

        [Fact]
        public void SendMarketerAccountDetailAddsACustomerOfTheMarketer()
        {
            Assert.True(_Service.Call("SendMarketerAccountDetail", E("FiscalYearID", "fy-marketer-customers") + E("MarketerCode", 9) + Account(Guid.NewGuid(), "Marketer Shop")).Result());
            // The new customer is found by ID_Level1 equal to marketer code 9.
            Assert.Equal("Marketer Shop", string.Join(",", Read("fy-marketer-customers", "504101", "ID_Level1", 9).Column("Name")));
        }

        [Fact]
        public void SendSaleVisitVisitorStoresTheVisits()
        {
            XElement sent = _Service.Call("SendSaleVisitVisitor", E("FiscalYearID", "fy-visits") + E("MarketerCode", 9) + "<ViewVisitVisitor><clsViewVisitVisitor>" + E("VisitDate", "1398/05/03") + E("VisitTime", "10:30")
                + E("IDLevelAfloat", 9) + E("CodeHesab", 120001006) + E("Ssharh_RecordID", Guid.NewGuid()) + E("Description", "visited") + "</clsViewVisitVisitor></ViewVisitVisitor>");
            Assert.True(sent.Result(), sent.Messages());
            // CodeHesab 120001006 fits in an int, so Read sends it with data type 5.
            Assert.Equal("visited", string.Join(",", Read("fy-visits", "504104", "CodeHesab", 120001006).Column("Description")));
        }
    }
}
