// Stand-in for the client of the accounting software's WCF service (see README, "Stand-ins").
// It does the service's work in-process on a store kept in memory: one DataSet a fiscal-year database,
// each started from Seed.txt, shared by all requests and guarded by one lock. A report code names a table.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;

namespace ServiceReference1
{
    public class TasksClient
    {
        private const string OrdersTable = "504268";
        private const string OrderLinesTable = "504269";
        private const string DocumentsTable = "504274";
        private const string SerialsTable = "504275";
        private const string CustomersTable = "504101";
        private const string ItemsTable = "504102";
        private const string PointsTable = "504103";
        private const string VisitsTable = "504104";

        private static readonly object _Lock = new object();
        private static readonly Dictionary<string, DataSet> _Databases = new Dictionary<string, DataSet>();
        private static DataSet _Seed;

        private string _FiscalYear = "";

        /// <summary>
        /// This stub always reports Opened, whereas a WCF ClientBase client reports its channel's
        /// real state, which starts as Created and can become Faulted or Closed.
        /// </summary>
        public CommunicationState State
        {
            get { return CommunicationState.Opened; }
        }

        public void ResetConstractor(string user, string password, string fiscalYear)
        {
            _FiscalYear = fiscalYear ?? "";
        }

        #region Reports

        public bool GetDashboardReport(out MemoryStream msResult, out List<ViewDashboardMessage> messages, ref List<clsColumnTotalOperation> totals, string fiscalYear, string reportCode, List<clsSearchField> searchFields, List<clsOrderby> orderbys, int pageSize, int pageIndex, EnSumData sumData)
        {
            return Report(out msResult, out messages, totals, fiscalYear, reportCode, searchFields, orderbys, pageSize, pageIndex);
        }

        public bool GetVisitorReport(out MemoryStream msResult, out List<ViewDashboardMessage> messages, ref List<clsColumnTotalOperation> totals, string fiscalYear, string reportCode, List<clsSearchField> searchFields, List<clsOrderby> orderbys, int pageSize, int pageIndex, EnSumData sumData)
        {
            return Report(out msResult, out messages, totals, fiscalYear, reportCode, searchFields, orderbys, pageSize, pageIndex);
        }

        public bool GetGPSReport(out MemoryStream msResult, out List<ViewDashboardMessage> messages, ref List<clsColumnTotalOperation> totals, string fiscalYear, string reportCode, List<clsSearchField> searchFields, List<clsOrderby> orderbys, int pageSize, int pageIndex, EnSumData sumData)
        {
            return Report(out msResult, out messages, totals, fiscalYear, reportCode, searchFields, orderbys, pageSize, pageIndex);
        }

        public bool GetSaleAssistantReport(out MemoryStream msResult, out List<ViewDashboardMessage> messages, ref List<clsColumnTotalOperation> totals, string fiscalYear, string reportCode, List<clsSearchField> searchFields, List<clsOrderby> orderbys, int pageSize, int pageIndex, EnSumData sumData, string IMEI)
        {
            return Report(out msResult, out messages, totals, fiscalYear, reportCode, searchFields, orderbys, pageSize, pageIndex);
        }

        public bool GetRestaurantAssistantReport(out MemoryStream msResult, out List<ViewDashboardMessage> messages, ref List<clsColumnTotalOperation> totals, string fiscalYear, string reportCode, List<clsSearchField> searchFields, List<clsOrderby> orderbys, int pageSize, int pageIndex, EnSumData sumData, string IMEI)
        {
            return Report(out msResult, out messages, totals, fiscalYear, reportCode, searchFields, orderbys, pageSize, pageIndex);
        }

        // The marketer's stored order lines above the tracking number given for the lines table's code.
        public void GetFactorItemsForVisitorAssistant(out MemoryStream msResult, out List<ViewDashboardMessage> messages, long marketerCode, List<WCFserviceclsCodeTraking> tracks, string fiscalYear, int pageSize, int pageIndex, ref List<clsColumnTotalOperation> totals)
        {
            MarketerRows(out msResult, out messages, OrderLinesTable, marketerCode, tracks, fiscalYear, pageSize, pageIndex, totals);
        }

        // The marketer's stored documents (pays, cheques, costs, vouchers) above the tracking number given for the documents table's code.
        public void GetVisitorReportSanad(out MemoryStream msResult, out List<ViewDashboardMessage> messages, long marketerCode, List<WCFserviceclsCodeTraking> tracks, string fiscalYear, int pageSize, int pageIndex, ref List<clsColumnTotalOperation> totals)
        {
            MarketerRows(out msResult, out messages, DocumentsTable, marketerCode, tracks, fiscalYear, pageSize, pageIndex, totals);
        }

        private bool Report(out MemoryStream msResult, out List<ViewDashboardMessage> messages, List<clsColumnTotalOperation> totals, string fiscalYear, string reportCode, List<clsSearchField> searchFields, List<clsOrderby> orderbys, int pageSize, int pageIndex)
        {
            msResult = new MemoryStream();
            messages = new List<ViewDashboardMessage>();
            lock (_Lock)
            {
                DataTable _Table = Database(fiscalYear).Tables[reportCode];
                if (_Table == null)
                {
                    messages.Add(Message("گزارش یافت نشد", "Unknown report code " + reportCode));
                    return false;
                }
                IEnumerable<DataRow> _Rows = _Table.Rows.Cast<DataRow>();
                foreach (clsSearchField _Field in searchFields)
                {
                    if (_Table.Columns.Contains(_Field._ColumnName))
                        _Rows = _Rows.Where(row => _Field.ColumnValuek__BackingField.Any(value => Matches(row[_Field._ColumnName], _Field.EOperatork__BackingField, value, _Field.EColumnDataTypek__BackingField))).ToList();
                    else if (_Field._ColumnName == "OnlyCurrentYear" && Convert.ToBoolean(_Field.ColumnValuek__BackingField.First()))
                        _Rows = _Rows.Where(row => (bool)row["IsCurrent"]).ToList();
                }
                IOrderedEnumerable<DataRow> _Sorted = _Rows.OrderBy(row => 0);
                foreach (clsOrderby _Orderby in orderbys ?? new List<clsOrderby>())
                {
                    if (!_Table.Columns.Contains(_Orderby._ColumnName))
                        continue;
                    string _Column = _Orderby._ColumnName;
                    _Sorted = _Orderby.EOrderDirectionk__BackingField == EnOrderDirection.DESC ? _Sorted.ThenByDescending(row => row[_Column], CellComparer) : _Sorted.ThenBy(row => row[_Column], CellComparer);
                }
                WritePage(msResult, _Table, _Sorted.ToList(), pageSize, pageIndex, totals);
            }
            return true;
        }

        private void MarketerRows(out MemoryStream msResult, out List<ViewDashboardMessage> messages, string tableCode, long marketerCode, List<WCFserviceclsCodeTraking> tracks, string fiscalYear, int pageSize, int pageIndex, List<clsColumnTotalOperation> totals)
        {
            msResult = new MemoryStream();
            messages = new List<ViewDashboardMessage>();
            long _Above = tracks.Where(track => track.Code.ToString(CultureInfo.InvariantCulture) == tableCode).Select(track => track.TrakingNO).DefaultIfEmpty(0).Max();
            lock (_Lock)
            {
                DataTable _Table = Database(fiscalYear).Tables[tableCode];
                List<DataRow> _Rows = _Table.Rows.Cast<DataRow>().Where(row => (long)row["MarketerCode"] == marketerCode && (long)row["TrakingNumber"] > _Above).OrderBy(row => (long)row["TrakingNumber"]).ToList();
                WritePage(msResult, _Table, _Rows, pageSize, pageIndex, totals);
            }
        }

        private static bool Matches(object cell, EnOperator op, object value, EnColumnDataType dataType)
        {
            if (op == EnOperator.IsNull || op == EnOperator.IsNotNull)
                return (cell is DBNull) == (op == EnOperator.IsNull);
            if (cell is DBNull)
                return false;
            if (op == EnOperator.Like || op == EnOperator.NotLike)
                return Convert.ToString(cell, CultureInfo.InvariantCulture).IndexOf(Convert.ToString(value, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase) >= 0 == (op == EnOperator.Like);
            int _Compare;
            switch (dataType)
            {
                case EnColumnDataType.Int:
                    _Compare = Convert.ToDecimal(cell, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(value, CultureInfo.InvariantCulture));
                    break;
                case EnColumnDataType.DateTime:
                    _Compare = Convert.ToDateTime(cell, CultureInfo.InvariantCulture).CompareTo(Convert.ToDateTime(value, CultureInfo.InvariantCulture));
                    break;
                case EnColumnDataType.Bit:
                    _Compare = Convert.ToBoolean(cell).CompareTo(Convert.ToBoolean(value, CultureInfo.InvariantCulture));
                    break;
                default:
                    _Compare = string.CompareOrdinal(Convert.ToString(cell, CultureInfo.InvariantCulture), Convert.ToString(value, CultureInfo.InvariantCulture));
                    break;
            }
            switch (op)
            {
                case EnOperator.MoreEqual: return _Compare >= 0;
                case EnOperator.LessEqual: return _Compare <= 0;
                case EnOperator.More: return _Compare > 0;
                case EnOperator.Less: return _Compare < 0;
                case EnOperator.NotEqual: return _Compare != 0;
                default: return _Compare == 0;
            }
        }

        private static readonly Comparer<object> CellComparer = Comparer<object>.Create((a, b) => a is DBNull ? (b is DBNull ? 0 : -1) : b is DBNull ? 1 : ((IComparable)a).CompareTo(b));

        // Fills each total over all the rows, then writes page pageIndex (from 1) of pageSize rows as DataTable XML with its schema.
        private static void WritePage(MemoryStream msResult, DataTable table, List<DataRow> rows, int pageSize, int pageIndex, List<clsColumnTotalOperation> totals)
        {
            foreach (clsColumnTotalOperation _Total in totals ?? new List<clsColumnTotalOperation>())
            {
                if (_Total._ColumnName != "*" && !table.Columns.Contains(_Total._ColumnName))
                    continue;
                List<object> _Cells = rows.Select(row => _Total._ColumnName == "*" ? 0m : row[_Total._ColumnName]).Where(cell => !(cell is DBNull)).ToList();
                List<decimal> _Values = _Total._ColumnTotalOperation == EnColumnTotalOperation.Count ? null : _Cells.Select(cell => Convert.ToDecimal(cell, CultureInfo.InvariantCulture)).ToList();
                decimal _Value = _Values == null ? _Cells.Count : _Total._ColumnTotalOperation == EnColumnTotalOperation.Sum ? _Values.Sum() : _Values.DefaultIfEmpty(0m).Average();
                _Total._Value = _Value.ToString(CultureInfo.InvariantCulture);
            }
            DataTable _Page = table.Clone();
            _Page.TableName = "DataTableResult";
            foreach (DataRow _Row in rows.Skip((pageIndex - 1) * pageSize).Take(pageSize))
                _Page.ImportRow(_Row);
            _Page.WriteXml(msResult, XmlWriteMode.WriteSchema);
        }

        #endregion

        #region Saves

        public clsOrderOut SaveVisitorFactor(out List<ViewDashboardMessage> messages, clsOrders order, string fiscalYear)
        {
            return SaveOrder(out messages, order, fiscalYear);
        }

        public clsOrderOut SaveWebAssistantFactor(out List<ViewDashboardMessage> messages, clsOrders order, string fiscalYear)
        {
            return SaveOrder(out messages, order, fiscalYear);
        }

        public clsOrderOut SaveSaleAssistantFactor(out List<ViewDashboardMessage> messages, clsOrders order, string fiscalYear, string IMEI)
        {
            return SaveOrder(out messages, order, fiscalYear);
        }

        public clsOrderOut SaveRestaurantAssistantFactor(out List<ViewDashboardMessage> messages, clsOrders order, string fiscalYear, string IMEI)
        {
            return SaveOrder(out messages, order, fiscalYear);
        }

        private clsOrderOut SaveOrder(out List<ViewDashboardMessage> messages, clsOrders order, string fiscalYear)
        {
            messages = new List<ViewDashboardMessage>();
            lock (_Lock)
            {
                DataSet _Database = Database(fiscalYear);
                foreach (clsOrdersItem _Item in order.lstOrdersItem)
                {
                    if (!_Database.Tables[ItemsTable].Rows.Cast<DataRow>().Any(row => (long)row["Code"] == _Item.itemCode))
                    {
                        messages.Add(Message("کالا یافت نشد", "Item code " + _Item.itemCode + " is not in the items table"));
                        return new clsOrderOut { Saved = false };
                    }
                }
                DataTable _Orders = _Database.Tables[OrdersTable];
                long _OrderNo = _Orders.Rows.Cast<DataRow>().Select(row => (long)row["Order_No"]).DefaultIfEmpty(0).Max() + 1;
                long _FishNo = _Orders.Rows.Cast<DataRow>().Count(row => row["OrderDate"].ToString() == (order.orderDate ?? "")) + 1;
                if (order.isEdit)
                {
                    DataRow _Old = _Orders.Rows.Cast<DataRow>().FirstOrDefault(row => (long)row["Order_No"] == order.factor_No);
                    if (_Old == null)
                    {
                        messages.Add(Message("سفارش یافت نشد", "Order " + order.factor_No + " is not stored"));
                        return new clsOrderOut { Saved = false };
                    }
                    _OrderNo = order.factor_No;
                    _FishNo = (long)_Old["Fish_No"];
                    foreach (string _Code in new[] { OrdersTable, OrderLinesTable, DocumentsTable, SerialsTable })
                        foreach (DataRow _Row in _Database.Tables[_Code].Rows.Cast<DataRow>().Where(row => (long)row["Order_No"] == _OrderNo).ToList())
                            _Database.Tables[_Code].Rows.Remove(_Row);
                }
                AddRow(_Orders, "Order_No", _OrderNo, "RecordID", order._RecordID.ToString(), "CustomerCode", order.customerCode, "MarketerCode", order.marketerCode, "UserID", order.iDUserr,
                    "OrderDate", order.orderDate, "kh_for", (long)order.operationCode, "miz", (long)order.miz, "PrintManual", order.printManual, "Fish_No", _FishNo, "OrderDiscount", (decimal)order.orderDiscount, "Description", order.description);
                foreach (clsOrdersItem _Item in order.lstOrdersItem)
                {
                    AddRow(_Database.Tables[OrderLinesTable], "Order_No", _OrderNo, "RecordID", _Item.recordID.ToString(), "UserID", order.iDUserr, "MarketerCode", order.marketerCode, "CustomerCode", order.customerCode,
                        "miz", (long)order.miz, "kh_for", (long)order.operationCode, "OrderDate", order.orderDate, "ItemCode", (long)_Item.itemCode, "Total", (decimal)_Item.total,
                        "UnitPrice", (decimal)_Item.unitPrice, "Discount", (decimal)_Item.discount, "Tax", (decimal)_Item.tax, "Description", _Item.description);
                    foreach (clsSerial _Serial in _Item.lstSerial ?? new List<clsSerial>())
                        AddRow(_Database.Tables[SerialsTable], "Order_No", _OrderNo, "ItemCode", (long)_Item.itemCode, "Serial", _Serial.Serial);
                }
                DataTable _Documents = _Database.Tables[DocumentsTable];
                foreach (clsViewPay _Pay in order._ListPay ?? new List<clsViewPay>())
                    AddRow(_Documents, "Order_No", _OrderNo, "DocType", "Pay", "RecordID", _Pay.PayID.ToString(), "CustomerCode", _Pay.CustomerCode, "MarketerCode", _Pay.MarketerCode,
                        "DateReg", _Pay.DateReg, "Price", _Pay.Price, "Description", _Pay.Description);
                foreach (clsViewCheque _Cheque in order._ListCheque ?? new List<clsViewCheque>())
                    AddRow(_Documents, "Order_No", _OrderNo, "DocType", "Cheque", "RecordID", _Cheque.ChequeID.ToString(), "CustomerCode", _Cheque.CustomerCode, "MarketerCode", _Cheque.MarketerCode,
                        "DateReg", _Cheque.DateReg, "Price", _Cheque.Price, "Number", _Cheque.ChequeNumber.ToString(CultureInfo.InvariantCulture), "Bank", _Cheque.Bank, "AccountCode", _Cheque.AccountNo, "Description", _Cheque.Description);
                foreach (clsViewOrderCost _Cost in order.ListOrderCostk__BackingField ?? new List<clsViewOrderCost>())
                    AddRow(_Documents, "Order_No", _OrderNo, "DocType", "Cost", "RecordID", _Cost.RecordIDk__BackingField.ToString(), "CustomerCode", order.customerCode, "MarketerCode", order.marketerCode,
                        "DateReg", order.orderDate, "Price", _Cost.Costk__BackingField, "Description", _Cost.CostTitlek__BackingField);
                foreach (clsOrdersDoc _Doc in order._ListOrdersDoc ?? new List<clsOrdersDoc>())
                    foreach (clsOrdersDocItem _DocItem in _Doc._ListOrdersDocItem ?? new List<clsOrdersDocItem>())
                        AddRow(_Documents, "Order_No", _OrderNo, "DocType", "Voucher", "RecordID", _DocItem._RecordID.ToString(), "CustomerCode", order.customerCode, "MarketerCode", order.marketerCode,
                            "DateReg", _Doc._date, "Number", _Doc._docNo + "/" + _DocItem._radif, "AccountCode", _DocItem._code, "Debtor", _DocItem._bedeh, "Creditor", _DocItem._bestan, "Description", _DocItem._sharh);
                return new clsOrderOut { Saved = true, Order_No = _OrderNo, HasManualPrint = order.printManual, Fish_No = _FishNo };
            }
        }

        public bool CheckDuplicateSaleAssistant(out List<ViewDashboardMessage> messages, int itemCode, List<string> serials, string IMEI)
        {
            messages = new List<ViewDashboardMessage>();
            lock (_Lock)
                return Database(_FiscalYear).Tables[SerialsTable].Rows.Cast<DataRow>().Any(row => (long)row["ItemCode"] == itemCode && serials.Contains((string)row["Serial"]));
        }

        public bool SaveVisitorPoint(out List<ViewDashboardMessage> messages, List<clsViewMarketerPoint> points, string fiscalYear)
        {
            return saveGPSPoint(out messages, points, fiscalYear);
        }

        public bool saveGPSPoint(out List<ViewDashboardMessage> messages, List<clsViewMarketerPoint> points, string fiscalYear)
        {
            messages = new List<ViewDashboardMessage>();
            lock (_Lock)
            {
                foreach (clsViewMarketerPoint _Point in points)
                    AddRow(Database(fiscalYear).Tables[PointsTable], "MarketerCode", _Point._MarketerCode, "Lat", _Point._Lat, "Lan", _Point._Lan, "Provider", _Point._Provider,
                        "TimePoint", _Point._TimePint, "Accuracy", _Point._Accuracy, "Distance", _Point._Distance);
            }
            return true;
        }

        public bool SaveSaleAccountDetail(out List<ViewDashboardMessage> messages, List<clsViewAccountDetail> accounts, string fiscalYear)
        {
            return SaveVisitorAccountDetail(out messages, accounts, fiscalYear);
        }

        // Adds a customer, or updates the one with the same _RecordID; either way it gets a new TrakingNumber.
        public bool SaveVisitorAccountDetail(out List<ViewDashboardMessage> messages, List<clsViewAccountDetail> accounts, string fiscalYear)
        {
            messages = new List<ViewDashboardMessage>();
            lock (_Lock)
            {
                DataTable _Customers = Database(fiscalYear).Tables[CustomersTable];
                foreach (clsViewAccountDetail _Account in accounts)
                {
                    DataRow _Old = _Customers.Rows.Cast<DataRow>().FirstOrDefault(row => (string)row["RecordID"] == _Account._RecordID.ToString());
                    long _Code = _Old != null ? (long)_Old["Code"] : _Customers.Rows.Cast<DataRow>().Select(row => (long)row["Code"]).DefaultIfEmpty(0).Max() + 1;
                    if (_Old != null)
                        _Customers.Rows.Remove(_Old);
                    AddRow(_Customers, "Code", _Code, "RecordID", _Account._RecordID.ToString(), "Name", _Account._onvan, "Address", _Account._Address, "Phone", _Account._Phone,
                        "Mobile", _Account._Mobile, "ID_Level1", _Account.ID_Level1k__BackingField, "DateTraking", DateTime.Now);
                }
            }
            return true;
        }

        public bool SaveVisitorVisitVisitor(out List<ViewDashboardMessage> messages, List<clsViewSaveVisitVisitor> visits, string fiscalYear)
        {
            messages = new List<ViewDashboardMessage>();
            lock (_Lock)
            {
                foreach (clsViewSaveVisitVisitor _Visit in visits)
                    AddRow(Database(fiscalYear).Tables[VisitsTable], "VisitDate", _Visit.VisitDatek__BackingField, "VisitTime", _Visit.VisitTimek__BackingField, "IDLevelAfloat", _Visit.IDLevelAfloatk__BackingField,
                        "CodeHesab", _Visit.CodeHesabk__BackingField, "Ssharh_RecordID", _Visit.Ssharh_RecordIDk__BackingField.ToString(), "Description", _Visit.Descriptionk__BackingField);
            }
            return true;
        }

        // Adds a row from column name / value pairs and gives it the table's next TrakingNumber, never one given before.
        private static void AddRow(DataTable table, params object[] namesAndValues)
        {
            DataRow _Row = table.NewRow();
            for (int i = 0; i < namesAndValues.Length; i += 2)
                _Row[(string)namesAndValues[i]] = namesAndValues[i + 1] ?? DBNull.Value;
            long _Traking = table.ExtendedProperties.Contains("TrakingNumber") ? (long)table.ExtendedProperties["TrakingNumber"] : table.Rows.Cast<DataRow>().Select(row => (long)row["TrakingNumber"]).DefaultIfEmpty(0).Max();
            table.ExtendedProperties["TrakingNumber"] = _Row["TrakingNumber"] = _Traking + 1;
            table.Rows.Add(_Row);
        }

        #endregion

        private static ViewDashboardMessage Message(string message, string expMessage)
        {
            return new ViewDashboardMessage { Messagek__BackingField = message, ExpMessagek__BackingField = expMessage };
        }

        // The fiscal-year database of that name, started from the seed the first time it is named.
        private static DataSet Database(string fiscalYear)
        {
            if (_Seed == null)
                _Seed = ReadSeed();
            DataSet _Database;
            if (!_Databases.TryGetValue(fiscalYear ?? "", out _Database))
            {
                _Database = _Seed.Copy();
                _Databases[fiscalYear ?? ""] = _Database;
            }
            return _Database;
        }

        // Seed.txt: "table CODE Column:Type ..." starts a table (Type: Int, Decimal, Double, String, Bit, DateTime);
        // the lines after it are its rows, values separated by '|', an empty value being null; '#' starts a comment line.
        private static DataSet ReadSeed()
        {
            Dictionary<string, Type> _Types = new Dictionary<string, Type> { { "Int", typeof(long) }, { "Decimal", typeof(decimal) }, { "Double", typeof(double) }, { "String", typeof(string) }, { "Bit", typeof(bool) }, { "DateTime", typeof(DateTime) } };
            DataSet _DataSet = new DataSet();
            DataTable _Table = null;
            using (StreamReader _Reader = new StreamReader(typeof(TasksClient).Assembly.GetManifestResourceStream("ServiceReference1.Seed.txt")))
            {
                string _Line;
                while ((_Line = _Reader.ReadLine()) != null)
                {
                    if (_Line.Trim().Length == 0 || _Line.StartsWith("#"))
                        continue;
                    if (_Line.StartsWith("table "))
                    {
                        string[] _Parts = _Line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        _Table = _DataSet.Tables.Add(_Parts[1]);
                        foreach (string _Column in _Parts.Skip(2))
                            _Table.Columns.Add(_Column.Split(':')[0], _Types[_Column.Split(':')[1]]);
                        continue;
                    }
                    string[] _Values = _Line.Split('|');
                    DataRow _Row = _Table.NewRow();
                    for (int i = 0; i < _Values.Length; i++)
                        _Row[i] = _Values[i].Length == 0 ? DBNull.Value : Convert.ChangeType(_Values[i], _Table.Columns[i].DataType, CultureInfo.InvariantCulture);
                    _Table.Rows.Add(_Row);
                }
            }
            return _DataSet;
        }
    }
}
