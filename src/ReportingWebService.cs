/*
 * Exposes SOAP operations that read report pages and save orders, payments, cheques, vouchers, GPS
 * points, visits and account records through a remote ServiceReference1.TasksClient. Most read
 * operations turn the caller's filters, sort columns and totals into ServiceReference1 lists. They
 * then pass these lists to one of five private report helpers, which call the remote service and
 * load its XML reply into a DataTable. The GetReport* operations first load a decrypted data map
 * into _ServerValidate through CheckDataMapLoaded and find the report for a customer branch. They
 * then either query that branch's SQL Server directly through GetResultSqlConnection or fall back
 * to a remote helper. Save operations build a clsOrders graph or a list of records, call
 * ResetConstractor and then the matching Save call. Every operation answers with a ViewResult.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System;
using System.IO;

/// <summary>
/// The Namespace value sets the XML namespace of this service's SOAP messages and WSDL. Only
/// methods marked [WebMethod] become operations. ReportMarketerFennotro and
/// ReportAssistantRestaurant are public but carry no such attribute, so only code in this class
/// calls them.
/// </summary>
[WebService(Namespace = "http://reporting.example/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]

public class ReportingWebService : WebService
{
    /// <summary>
    /// Holds the decrypted data map: a Customer whose ListCustomerBranch gives, per branch, report
    /// groups with their reports and a Connection record. CheckDataMapLoaded fills or refreshes it.
    /// GetSyncCustomerBranch and GetSyncRport dereference it directly, so they must only run after
    /// CheckDataMapLoaded has returned true.
    /// </summary>
    private localhost.ServerValidate _ServerValidate;
    /// <summary>
    /// Builds the data-map file path from the physical folder that Server.MapPath(".") gives for
    /// the current request. It therefore needs an active HttpContext. CheckDataMapLoaded decrypts
    /// the file at this path.
    /// </summary>
    private string PathDataMap
    {
        get { return HttpContext.Current.Server.MapPath(".") + "/ServerValidate.map"; }
    }
    
    /// <summary>
    /// Runs one page of a report through the remote GetDashboardReport call and converts the reply
    /// for SOAP clients. The service returns the rows as an XML stream and a list of messages.
    /// Through the ref list it also returns the column totals. Callers include the dashboard branch
    /// of GetReportDashboardFennotro, the CRM SMS sync and count methods, GetDatabases,
    /// GetCurrentDatabases and GetReportTestDashbaoard. Every exception inside is caught and
    /// reported as Result false, so this method itself does not throw.
    /// </summary>
    private ViewResult ReportDashboardFennotro(string FiscalYearID, string strReportCode, List<ServiceReference1.clsSearchField> ArrSearchField, List<ServiceReference1.clsOrderby> ArrclsOrderby, int PageSize, int PageIndex, List<ServiceReference1.clsColumnTotalOperation> ArrColumnTotalOperation)
    {
        ViewResult objViewResult = new ViewResult();
        // A new client is made for each call, so no channel is shared between requests. Its State
        // is checked once. A client that is already Faulted skips the call and takes the error
        // branch below.
        ServiceReference1.TasksClient _objTasksClient = new ServiceReference1.TasksClient();
        try
        {
            if (_objTasksClient.State != System.ServiceModel.CommunicationState.Faulted)
            {
                // Every remote operation in this class is preceded by this reset with the same
                // first two arguments and the fiscal year of the request. The report call below
                // depends on it having run first.
                _objTasksClient.ResetConstractor("SEC00001", "", FiscalYearID);
                MemoryStream msResult;
                List<ServiceReference1.ViewDashboardMessage> objViewDashboardMessage;

                // The last argument is an EnSumData value chosen from PageIndex: page 0 sends 2,
                // page 1 sends 4 and any other page sends 1, so page 3 sends 1. The totals list
                // goes by ref. After the call the variable holds whatever list the service sent
                // back, and its _AsName and _Value fields are read below.
                bool bResult = _objTasksClient.GetDashboardReport(out msResult, out objViewDashboardMessage, ref ArrColumnTotalOperation, FiscalYearID, strReportCode, ArrSearchField, ArrclsOrderby, PageSize, PageIndex, (ServiceReference1.EnSumData)(PageIndex == 0 ? 2 : (PageIndex == 1 ? 4 : 1)));

                // Rewinds the returned stream so ReadXml starts at its first byte. The Position
                // assignment below repeats the same rewind.
                msResult.Seek(0, SeekOrigin.Begin);
                DataTable dtResult = new DataTable("DataTableResult");

                msResult.Position = 0;
                if (bResult)
                {

                    // ReadXml infers columns from the XML. AcceptChanges then marks every loaded
                    // row Unchanged, so the table carries no pending edits. When bResult is false
                    // the table stays empty, with no columns.
                    dtResult.ReadXml(msResult);
                    dtResult.AcceptChanges();

                }

                List<ViewMessage> _ListMessage = new List<ViewMessage>();
                // Copies each remote message into the local ViewMessage shape, keeping both the
                // message text and the exception text. The out list must not be null. A null list
                // would throw inside the foreach and end in the catch below.
                foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in objViewDashboardMessage)
                {
                    _ListMessage.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
                }
                List<ResultColumnSum> _ListResultColumnSum = new List<ResultColumnSum>();
                // The ref list may come back null, and then DataSum is an empty list. Each total
                // keeps the service's _Value as it is, including null. Of the five report helpers,
                // only ReportMarketerFennotro replaces a null value with "0".
                if (ArrColumnTotalOperation != null)
                {
                    foreach (ServiceReference1.clsColumnTotalOperation _clsColumnTotalOperation in ArrColumnTotalOperation)
                    {
                        _ListResultColumnSum.Add(new ResultColumnSum { ColumnName = _clsColumnTotalOperation._AsName, Value = _clsColumnTotalOperation._Value });
                    }
                }
                // Data is the table even when it has no rows, so on a completed call the client
                // gets an empty table rather than null. Data is only null after an exception.
                objViewResult = new ViewResult { Result = bResult || dtResult.Rows.Count > 0, ListMessage = _ListMessage, Data = dtResult, DataSum = _ListResultColumnSum };
            }
            else
            {
                // Reached when the fresh client is already Faulted. Only a fixed error message is
                // added; Result, Data and DataSum keep whatever new ViewResult() gave them.
                objViewResult.ListMessage.Add(new ViewMessage { ExpMessage = "", Message = "خطا در برقراری ارتباط با سرویس نرم افزار نمونه" });
            }
        }
        catch (Exception ex)
        {
            // All failures are reported the same way: a new ViewResult with Result false and Data
            // null. DataSum is left unset, and the exception text goes in ExpMessage beside the
            // fixed connection message.
            List<ViewMessage> _ListMessage = new List<ViewMessage>();
            _ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در برقراری ارتباط با سرویس نرم افزار نمونه" });
            objViewResult = new ViewResult { Result = false, ListMessage = _ListMessage, Data = null };
        }
        return objViewResult;
    }
    /// <summary>
    /// Follows the same flow as ReportDashboardFennotro but calls GetVisitorReport. The EnSumData
    /// choice differs: page 1 sends 4 and every other page, 0 included, sends 1. Callers include
    /// the marketer sync and count methods, GetReportTestMarketer and the remote branch of
    /// GetReportMarketerFennotro.
    /// </summary>
    public ViewResult ReportMarketerFennotro(string FiscalYearID, string strReportCode, List<ServiceReference1.clsSearchField> ArrSearchField, List<ServiceReference1.clsOrderby> ArrclsOrderby, int PageSize, int PageIndex, List<ServiceReference1.clsColumnTotalOperation> ArrColumnTotalOperation)
    {
        ViewResult objViewResult = new ViewResult();
        ServiceReference1.TasksClient _objTasksClient = new ServiceReference1.TasksClient();
        try
        {
            if (_objTasksClient.State != System.ServiceModel.CommunicationState.Faulted)
            {
                _objTasksClient.ResetConstractor("SEC00001", "", FiscalYearID);
                MemoryStream msResult;
                List<ServiceReference1.ViewDashboardMessage> objViewDashboardMessage;

                // PageIndex 0, which ReportDashboardFennotro maps to 2, gives 1 here. Only page 1
                // gets the value 4.
                bool bResult = _objTasksClient.GetVisitorReport(out msResult, out objViewDashboardMessage, ref ArrColumnTotalOperation, FiscalYearID, strReportCode, ArrSearchField, ArrclsOrderby, PageSize, PageIndex, (ServiceReference1.EnSumData)(PageIndex == 1 ? 4 : 1));
                msResult.Seek(0, SeekOrigin.Begin);
                DataTable dtResult = new DataTable("DataTableResult");

                msResult.Position = 0;
                if (bResult)
                {

                    dtResult.ReadXml(msResult);
                    dtResult.AcceptChanges();

                }

                List<ViewMessage> _ListMessage = new List<ViewMessage>();
                foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in objViewDashboardMessage)
                {
                    _ListMessage.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
                }
                List<ResultColumnSum> _ListResultColumnSum = new List<ResultColumnSum>();
                if (ArrColumnTotalOperation != null)
                {
                    foreach (ServiceReference1.clsColumnTotalOperation _clsColumnTotalOperation in ArrColumnTotalOperation)
                    {
                        // A total whose _Value is null is reported as "0". Clients of the marketer
                        // sync and count methods therefore receive a numeric text for TotalRecord
                        // rather than null whenever the service returns the list.
                        _ListResultColumnSum.Add(new ResultColumnSum { ColumnName = _clsColumnTotalOperation._AsName, Value = _clsColumnTotalOperation._Value == null ? "0" : _clsColumnTotalOperation._Value });
                    }
                }
                objViewResult = new ViewResult { Result = bResult || dtResult.Rows.Count > 0, ListMessage = _ListMessage, Data = dtResult, DataSum = _ListResultColumnSum };
            }
            else
            {
                objViewResult.ListMessage.Add(new ViewMessage { ExpMessage = "", Message = "خطا در برقراری ارتباط با سرویس نرم افزار نمونه" });
            }
        }
        catch (Exception ex)
        {
            List<ViewMessage> _ListMessage = new List<ViewMessage>();
            _ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در برقراری ارتباط با سرویس نرم افزار نمونه" });
            objViewResult = new ViewResult { Result = false, ListMessage = _ListMessage, Data = null };
        }
        return objViewResult;
    }
    /// <summary>
    /// Sale-assistant variant. It calls GetSaleAssistantReport, which also takes the caller's IMEI
    /// as its final argument. EnSumData follows ReportMarketerFennotro's rule: page 1 sends 4,
    /// otherwise 1. Null totals pass through unchanged. Callers include the sale-assistant sync and
    /// count methods, GetDataTablesAssistantSale, GetReportTestAssistantSale and
    /// GetReportAssistantSale.
    /// </summary>
    private ViewResult ReportAssistantSale(string FiscalYearID, string strReportCode, List<ServiceReference1.clsSearchField> ArrSearchField, List<ServiceReference1.clsOrderby> ArrclsOrderby, int PageSize, int PageIndex, List<ServiceReference1.clsColumnTotalOperation> ArrColumnTotalOperation, string IMEI)
    {
        ViewResult objViewResult = new ViewResult();
        ServiceReference1.TasksClient _objTasksClient = new ServiceReference1.TasksClient();
        try
        {
            if (_objTasksClient.State != System.ServiceModel.CommunicationState.Faulted)
            {
                _objTasksClient.ResetConstractor("SEC00001", "", FiscalYearID);
                MemoryStream msResult;
                List<ServiceReference1.ViewDashboardMessage> objViewDashboardMessage;
                
                // IMEI is forwarded exactly as received; this helper does no check on it before
                // the remote call.
                bool bResult= _objTasksClient.GetSaleAssistantReport(out msResult, out objViewDashboardMessage, ref ArrColumnTotalOperation, FiscalYearID, strReportCode, ArrSearchField, ArrclsOrderby, PageSize, PageIndex, (ServiceReference1.EnSumData)(PageIndex == 1 ? 4 : 1),IMEI);
                
                msResult.Seek(0, SeekOrigin.Begin);
                DataTable dtResult = new DataTable("DataTableResult");

                msResult.Position = 0;
                if (bResult)
                {

                    // As in the other helpers, rows are loaded only when the remote call reports
                    // success. A failed call still returns its messages with an empty table.
                    dtResult.ReadXml(msResult);
                    dtResult.AcceptChanges();

                }
                List<ViewMessage> _ListMessage = new List<ViewMessage>();
                foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in objViewDashboardMessage)
                {
                    _ListMessage.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
                }
                List<ResultColumnSum> _ListResultColumnSum = new List<ResultColumnSum>();
                if (ArrColumnTotalOperation != null)
                {
                    foreach (ServiceReference1.clsColumnTotalOperation _clsColumnTotalOperation in ArrColumnTotalOperation)
                    {
                        _ListResultColumnSum.Add(new ResultColumnSum { ColumnName = _clsColumnTotalOperation._AsName, Value = _clsColumnTotalOperation._Value });
                    }
                }
                objViewResult = new ViewResult { Result = bResult || dtResult.Rows.Count > 0, ListMessage = _ListMessage, Data = dtResult, DataSum = _ListResultColumnSum };
            }
            else
            {
                objViewResult.ListMessage.Add(new ViewMessage { ExpMessage = "", Message = "خطا در برقراری ارتباط با سرویس نرم افزار نمونه" });
            }
        }
        catch (Exception ex)
        {
            List<ViewMessage> _ListMessage = new List<ViewMessage>();
            _ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در برقراری ارتباط با سرویس نرم افزار نمونه" });
            objViewResult = new ViewResult { Result = false, ListMessage = _ListMessage, Data = null };
        }
        return objViewResult;
    }
    /// <summary>
    /// Restaurant variant. It calls GetRestaurantAssistantReport with the same argument list as
    /// ReportAssistantSale, IMEI included, and the same EnSumData rule. Callers include
    /// GetTestItemRestaurant, GetDataTablesAssistantRestaurant, GetOrderAssistantRestaurant,
    /// GetReportTestAssistantRestaurant and the remote branch of GetReportAssistantRestaurant.
    /// </summary>
    public ViewResult ReportAssistantRestaurant(string FiscalYearID, string strReportCode, List<ServiceReference1.clsSearchField> ArrSearchField, List<ServiceReference1.clsOrderby> ArrclsOrderby, int PageSize, int PageIndex, List<ServiceReference1.clsColumnTotalOperation> ArrColumnTotalOperation, string IMEI)
    {
        ViewResult objViewResult = new ViewResult();
        ServiceReference1.TasksClient _objTasksClient = new ServiceReference1.TasksClient();
        try
        {
            if (_objTasksClient.State != System.ServiceModel.CommunicationState.Faulted)
            {
                _objTasksClient.ResetConstractor("SEC00001", "", FiscalYearID);
                MemoryStream msResult;
                List<ServiceReference1.ViewDashboardMessage> objViewDashboardMessage;

                bool bResult = _objTasksClient.GetRestaurantAssistantReport(out msResult, out objViewDashboardMessage, ref ArrColumnTotalOperation, FiscalYearID, strReportCode, ArrSearchField, ArrclsOrderby, PageSize, PageIndex, (ServiceReference1.EnSumData)(PageIndex == 1 ? 4 : 1), IMEI);

                msResult.Seek(0, SeekOrigin.Begin);
                DataTable dtResult = new DataTable("DataTableResult");

                msResult.Position = 0;
                if (bResult)
                {

                    dtResult.ReadXml(msResult);
                    dtResult.AcceptChanges();

                }
                List<ViewMessage> _ListMessage = new List<ViewMessage>();
                foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in objViewDashboardMessage)
                {
                    _ListMessage.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
                }
                List<ResultColumnSum> _ListResultColumnSum = new List<ResultColumnSum>();
                if (ArrColumnTotalOperation != null)
                {
                    foreach (ServiceReference1.clsColumnTotalOperation _clsColumnTotalOperation in ArrColumnTotalOperation)
                    {
                        _ListResultColumnSum.Add(new ResultColumnSum { ColumnName = _clsColumnTotalOperation._AsName, Value = _clsColumnTotalOperation._Value });
                    }
                }
                objViewResult = new ViewResult { Result = bResult || dtResult.Rows.Count > 0, ListMessage = _ListMessage, Data = dtResult, DataSum = _ListResultColumnSum };
            }
            else
            {
                objViewResult.ListMessage.Add(new ViewMessage { ExpMessage = "", Message = "خطا در برقراری ارتباط با سرویس نرم افزار نمونه" });
            }
        }
        catch (Exception ex)
        {
            List<ViewMessage> _ListMessage = new List<ViewMessage>();
            _ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در برقراری ارتباط با سرویس نرم افزار نمونه" });
            objViewResult = new ViewResult { Result = false, ListMessage = _ListMessage, Data = null };
        }
        return objViewResult;
    }
    /// <summary>
    /// GPS-report variant. It calls GetGPSReport with ReportMarketerFennotro's EnSumData rule (page
    /// 1 sends 4, else 1) and keeps null totals as null. The success and failure shapes are the
    /// same as in the other report helpers.
    /// </summary>
    private ViewResult ReportGPS(string FiscalYearID, string strReportCode, List<ServiceReference1.clsSearchField> ArrSearchField, List<ServiceReference1.clsOrderby> ArrclsOrderby, int PageSize, int PageIndex, List<ServiceReference1.clsColumnTotalOperation> ArrColumnTotalOperation)
    {
        ViewResult objViewResult = new ViewResult();
        ServiceReference1.TasksClient _objTasksClient = new ServiceReference1.TasksClient();
        try
        {
            if (_objTasksClient.State != System.ServiceModel.CommunicationState.Faulted)
            {
                _objTasksClient.ResetConstractor("SEC00001", "", FiscalYearID);
                MemoryStream msResult;
                List<ServiceReference1.ViewDashboardMessage> objViewDashboardMessage;
                bool bResult = _objTasksClient.GetGPSReport(out msResult, out objViewDashboardMessage, ref ArrColumnTotalOperation, FiscalYearID, strReportCode, ArrSearchField, ArrclsOrderby, PageSize, PageIndex, (ServiceReference1.EnSumData)(PageIndex == 1 ? 4 : 1));
                msResult.Seek(0, SeekOrigin.Begin);
                DataTable dtResult = new DataTable("DataTableResult");
                
                msResult.Position = 0;
                if (bResult)
                {

                    dtResult.ReadXml(msResult);
                    dtResult.AcceptChanges();

                }
                List<ViewMessage> _ListMessage = new List<ViewMessage>();
                foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in objViewDashboardMessage)
                {
                    _ListMessage.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
                }
                List<ResultColumnSum> _ListResultColumnSum = new List<ResultColumnSum>();
                if (ArrColumnTotalOperation != null)
                {
                    foreach (ServiceReference1.clsColumnTotalOperation _clsColumnTotalOperation in ArrColumnTotalOperation)
                    {
                        _ListResultColumnSum.Add(new ResultColumnSum { ColumnName = _clsColumnTotalOperation._AsName, Value = _clsColumnTotalOperation._Value });
                    }
                }
                objViewResult = new ViewResult { Result = ((bResult)||(dtResult.Rows.Count>0)), ListMessage = _ListMessage, Data = dtResult, DataSum = _ListResultColumnSum };
            }
            else
            {
                objViewResult.ListMessage.Add(new ViewMessage { ExpMessage = "", Message = "خطا در برقراری ارتباط با سرویس نرم افزار نمونه" });
            }
        }
        catch (Exception ex)
        {
            List<ViewMessage> _ListMessage = new List<ViewMessage>();
            _ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در برقراری ارتباط با سرویس نرم افزار نمونه" });
            objViewResult = new ViewResult { Result = false, ListMessage = _ListMessage, Data = null };
        }
        return objViewResult;
    }

    /// <summary>
    /// Forwards one serial for an item code and IMEI to the remote CheckDuplicateSaleAssistant
    /// call, wrapping the single Serial in a one-element list. The remote boolean comes back as the
    /// only cell of a table. Result is true whenever the call completed, so clients must read the
    /// Duplicate cell rather than Result. A Faulted client or an exception gives the usual
    /// connection error message instead.
    /// </summary>
    [WebMethod]
    public ViewResult CheckDuplicateSaleAssistant(string FiscalYear, int ItemCode, string Serial, string IMEI)
    {
        ViewResult objViewResult = new ViewResult();
        ServiceReference1.TasksClient _objTasksClient = new ServiceReference1.TasksClient();
        try
        {
            if (_objTasksClient.State != System.ServiceModel.CommunicationState.Faulted)
            {
                _objTasksClient.ResetConstractor("SEC00001", "", FiscalYear);

                List<ServiceReference1.ViewDashboardMessage> _ViewDashboardMessages;
                bool ret = _objTasksClient.CheckDuplicateSaleAssistant(out _ViewDashboardMessages, ItemCode, new List<string> { Serial }, IMEI);

                DataTable dtResult = new DataTable("DataTableResult");
                // Columns.Add with only a name creates a string column, so the boolean is stored
                // in the cell as its text rather than as a bool.
                dtResult.Columns.Add("Duplicate");
                dtResult.Rows.Add(new object[] { ret });

                List<ViewMessage> msg = new List<ViewMessage>();
                foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in _ViewDashboardMessages)
                {
                    msg.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
                }

                objViewResult = new ViewResult { Result = true, ListMessage = msg, Data = dtResult, DataSum = null };
            }
            else
            {
                objViewResult.ListMessage.Add(new ViewMessage { ExpMessage = "", Message = "خطا در برقراری ارتباط با سرویس نرم افزار نمونه" });
            }
        }
        catch (Exception ex)
        {
            List<ViewMessage> _ListMessage = new List<ViewMessage>();
            _ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در برقراری ارتباط با سرویس نرم افزار نمونه" });
            objViewResult = new ViewResult { Result = false, ListMessage = _ListMessage, Data = null };
        }
        return objViewResult;
    }
    
    /// <summary>
    /// Calls dashboard report "1020" with an OnlyCurrentYear bit filter set to false, an empty
    /// fiscal year, null ordering, 200 rows and page 1. Under ReportDashboardFennotro's rule, page
    /// 1 sends EnSumData 4. GetCurrentDatabases sends the same request with the filter set to true.
    /// </summary>
    [WebMethod]
    public ViewResult GetDatabases()
    {
        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation>();
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();

        // Every clsSearchField carries its values as a list of object, even for a single value.
        // The data type and operator fields travel with the value so the remote service knows how
        // to compare it.
        _ArrSearchField.Add(new ServiceReference1.clsSearchField
        {
            _TableName = "",
            _ColumnName = "OnlyCurrentYear",
            ColumnValuek__BackingField = new List<object> { false },
            EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Bit,
            EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
            TextHeaderk__BackingField = ""
        });
        
        return ReportDashboardFennotro("", "1020", _ArrSearchField, null, 200, 1, _ArrColumnTotalOperation);
    }
    /// <summary>
    /// Same request as GetDatabases except for OnlyCurrentYear true, so the two differ only in that
    /// one filter value.
    /// </summary>
    [WebMethod]
    public ViewResult GetCurrentDatabases()
    {
        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation>();
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();

        _ArrSearchField.Add(new ServiceReference1.clsSearchField
        {
            _TableName = "",
            _ColumnName = "OnlyCurrentYear",
            ColumnValuek__BackingField = new List<object> { true },
            EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Bit,
            EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
            TextHeaderk__BackingField = ""
        });
        
        return ReportDashboardFennotro("", "1020", _ArrSearchField, null, 200, 1, _ArrColumnTotalOperation);
    }

    /// <summary>
    /// Fixed query against restaurant report "504321": Mode equal to 1, plus ListGroupKala given
    /// the two values 10 and 11 in one list. It asks for 100 rows of page 1 with a fixed IMEI and
    /// no sort columns. Both filters reuse the same header text.
    /// </summary>
    [WebMethod]
    public ViewResult GetTestItemRestaurant(string FiscalYear)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        _ArrSearchField.Add(new ServiceReference1.clsSearchField
        {
            _TableName = "",
            _ColumnName = "Mode",
            ColumnValuek__BackingField = new List<object> { 1},
            EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
            EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
            TextHeaderk__BackingField = "کد گروه کالا"
        });
        _ArrSearchField.Add(new ServiceReference1.clsSearchField
        {
            _TableName = "",
            _ColumnName = "ListGroupKala",
            ColumnValuek__BackingField = new List<object> { 10, 11 },
            EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
            EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
            TextHeaderk__BackingField = "کد گروه کالا"
        });
        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation>();

        string IMEI="123456";
        return ReportAssistantRestaurant(FiscalYear, "504321", _ArrSearchField, _ArrOrderby, 100, 1, _ArrColumnTotalOperation, IMEI);
    }
    /// <summary>
    /// General restaurant read. It converts the caller's search fields and sort columns into
    /// ServiceReference1 lists and sends an empty totals list, so no totals are requested. A null
    /// SearchFields or Orderbys array just gives an empty list.
    /// </summary>
    [WebMethod]
    public ViewResult GetDataTablesAssistantRestaurant(string FiscalYear, string ReportCode, int PageSize, int PageIndex, ClassSearchField[] SearchFields, ClassOrderby[] Orderbys, string IMEI)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        if (SearchFields != null)
        {
            foreach (ClassSearchField searchField in SearchFields)
            {
                // Each ClassSearchField becomes one clsSearchField with an empty table name.
                // ColumnValues must not be null, since Enumerable.ToList throws on null.
                // GetEnColumnDataType maps the type code (1 DateTime, 2 String, 3 Bit, anything
                // else Int). GetEnOperator sends operator codes 0 to 9 as the enum value one
                // higher.
                _ArrSearchField.Add(new ServiceReference1.clsSearchField
                {
                    _TableName = "",
                    _ColumnName = searchField.ColumnName,
                    ColumnValuek__BackingField = searchField.ColumnValues.ToList(),
                    EColumnDataTypek__BackingField = GetEnColumnDataType(searchField.ColumnDataType),
                    EOperatork__BackingField = GetEnOperator(searchField.Operation),
                    TextHeaderk__BackingField = searchField.TextHeader
                });
            }
        }
        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        if (Orderbys != null)
        {
            foreach (ClassOrderby _ClassOrderby in Orderbys)
            {
                // Direction matching is exact and case-sensitive: only "ASC" sorts ascending, so
                // "asc", null or "DESC" all sort descending. GetResultSqlConnection uses the
                // opposite default, where only "DESC" in any letter case sorts descending.
                _ArrOrderby.Add(new ServiceReference1.clsOrderby
                {
                    _TableName = "",
                    _ColumnName = _ClassOrderby.ColumnName,
                    EOrderDirectionk__BackingField = _ClassOrderby.OrderDirection == "ASC" ? ServiceReference1.EnOrderDirection.ASC : ServiceReference1.EnOrderDirection.DESC
                });
            }
        }

        // An empty list, not null, goes by ref into ReportAssistantRestaurant, which reads back
        // whatever list the service returns.
        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation>();
        return ReportAssistantRestaurant(FiscalYear, ReportCode, _ArrSearchField, _ArrOrderby, PageSize, PageIndex, _ArrColumnTotalOperation,IMEI);
    }
    /// <summary>
    /// Same conversion as GetDataTablesAssistantRestaurant, including the case-sensitive "ASC"
    /// rule, but routed to ReportAssistantSale with the caller's IMEI.
    /// </summary>
    [WebMethod]
    public ViewResult GetDataTablesAssistantSale(string FiscalYear, string ReportCode, int PageSize, int PageIndex, ClassSearchField[] SearchFields, ClassOrderby[] Orderbys, string IMEI)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        if (SearchFields != null)
        {
            foreach (ClassSearchField searchField in SearchFields)
            {
                _ArrSearchField.Add(new ServiceReference1.clsSearchField
                {
                    _TableName = "",
                    _ColumnName = searchField.ColumnName,
                    ColumnValuek__BackingField = searchField.ColumnValues.ToList(),
                    EColumnDataTypek__BackingField = GetEnColumnDataType(searchField.ColumnDataType),
                    EOperatork__BackingField = GetEnOperator(searchField.Operation),
                    TextHeaderk__BackingField = searchField.TextHeader
                });
            }
        }
        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        if (Orderbys != null)
        {
            foreach (ClassOrderby _ClassOrderby in Orderbys)
            {
                _ArrOrderby.Add(new ServiceReference1.clsOrderby
                {
                    _TableName = "",
                    _ColumnName = _ClassOrderby.ColumnName,
                    EOrderDirectionk__BackingField = _ClassOrderby.OrderDirection == "ASC" ? ServiceReference1.EnOrderDirection.ASC : ServiceReference1.EnOrderDirection.DESC
                });
            }
        }

        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation>();
        return ReportAssistantSale(FiscalYear, ReportCode, _ArrSearchField, _ArrOrderby, PageSize, PageIndex, _ArrColumnTotalOperation, IMEI);
    }

    /// <summary>
    /// Reads restaurant report "504269" with three integer equality filters: UserID, the miz column
    /// set to TableNumber, and the kh_for column set to OperationCode. It asks for up to 200 rows
    /// of page 1 and passes null for ordering.
    /// </summary>
    [WebMethod]
    public ViewResult GetOrderAssistantRestaurant(string FiscalYear, int UserID, int TableNumber, int OperationCode, string IMEI)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        _ArrSearchField.Add(new ServiceReference1.clsSearchField
        {
            _TableName = "",
            _ColumnName = "UserID",
            ColumnValuek__BackingField = new List<object> { UserID },
            EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
            EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
            TextHeaderk__BackingField = "کد کاربر"
        });
        _ArrSearchField.Add(new ServiceReference1.clsSearchField
        {
            _TableName = "",
            _ColumnName = "miz",
            ColumnValuek__BackingField = new List<object> { TableNumber },
            EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
            EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
            TextHeaderk__BackingField = " شماره میز"
        });
        _ArrSearchField.Add(new ServiceReference1.clsSearchField
        {
            _TableName = "",
            _ColumnName = "kh_for",
            ColumnValuek__BackingField = new List<object> { OperationCode },
            EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
            EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
            TextHeaderk__BackingField = "کد عملیات"
        });
        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation>();

        return ReportAssistantRestaurant(FiscalYear, "504269", _ArrSearchField, null, 200, 1, _ArrColumnTotalOperation,IMEI);
    }
    /// <summary>
    /// Date-based sync. A non-empty DateTraking adds a DateTime filter for values greater than it
    /// and an ascending DateTraking sort, so pages come in ascending DateTraking order. An empty
    /// string sends neither. DateTraking must not be null, since its Length is read directly.
    /// Caller fields are appended after the date filter, and the request goes through
    /// ReportMarketerFennotro with no totals.
    /// </summary>
    [WebMethod]
    public ViewResult SyncTablesMarketerFennotro(string FiscalYear, string ReportCode, int PageSize, int PageIndex, string DateTraking, ClassSearchField[] SearchFields)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        if (DateTraking.Length > 0)
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "DateTraking",
                ColumnValuek__BackingField = new List<object> { DateTraking },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.DateTime,
                EOperatork__BackingField = ServiceReference1.EnOperator.More
            });

        if (SearchFields != null)
        {
            foreach (ClassSearchField searchField in SearchFields)
            {
                _ArrSearchField.Add(new ServiceReference1.clsSearchField
                {
                    _TableName = "",
                    _ColumnName = searchField.ColumnName,
                    ColumnValuek__BackingField = searchField.ColumnValues.ToList(),
                    EColumnDataTypek__BackingField = GetEnColumnDataType(searchField.ColumnDataType),
                    EOperatork__BackingField = GetEnOperator(searchField.Operation),
                    TextHeaderk__BackingField = searchField.TextHeader
                });
            }
        }
        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        if (DateTraking.Length > 0)
            _ArrOrderby.Add(new ServiceReference1.clsOrderby
            {
                _TableName = "",
                _ColumnName = "DateTraking",
                EOrderDirectionk__BackingField = ServiceReference1.EnOrderDirection.ASC
            });

        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation>();
        return ReportMarketerFennotro(FiscalYear, ReportCode, _ArrSearchField, _ArrOrderby, PageSize, PageIndex, _ArrColumnTotalOperation);
    }
    /// <summary>
    /// Wrapper that asks for 50 rows of the given page with tracking number 0 and no extra filters.
    /// Every row whose TrakingNumber is above 0 qualifies.
    /// </summary>
    [WebMethod]
    public ViewResult SyncTablesNewMarketerFennotroTest(string FiscalYear, string ReportCode, int Page)
    {
        return SyncTablesNewMarketerFennotro(FiscalYear, ReportCode, 50,Page, 0, null);
    }
    /// <summary>
    /// Tracking-number sync. The greater-than TrakingNumber filter and the ascending TrakingNumber
    /// sort are always added. Passing 120 asks only for rows numbered above 120, lowest first;
    /// passing 0 starts from the lowest. A Count over "*" named TotalRecord is requested with each
    /// page, and ReportMarketerFennotro reports a null count as "0".
    /// </summary>
    [WebMethod]
    public ViewResult SyncTablesNewMarketerFennotro(string FiscalYear, string ReportCode, int PageSize, int PageIndex, long TrakingNumber, ClassSearchField[] SearchFields)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        // The long tracking number is sent as an Int-typed search value inside the object list;
        // the filter has no header text.
        _ArrSearchField.Add(new ServiceReference1.clsSearchField
        {
            _TableName = "",
            _ColumnName = "TrakingNumber",
            ColumnValuek__BackingField = new List<object> { TrakingNumber },
            EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
            EOperatork__BackingField = ServiceReference1.EnOperator.More
        });

        if (SearchFields != null)
        {
            foreach (ClassSearchField searchField in SearchFields)
            {
                _ArrSearchField.Add(new ServiceReference1.clsSearchField
                {
                    _TableName = "",
                    _ColumnName = searchField.ColumnName,
                    ColumnValuek__BackingField = searchField.ColumnValues.ToList(),
                    EColumnDataTypek__BackingField = GetEnColumnDataType(searchField.ColumnDataType),
                    EOperatork__BackingField = GetEnOperator(searchField.Operation),
                    TextHeaderk__BackingField = searchField.TextHeader
                });
            }
        }
        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        _ArrOrderby.Add(new ServiceReference1.clsOrderby
        {
            _TableName = "",
            _ColumnName = "TrakingNumber",
            EOrderDirectionk__BackingField = ServiceReference1.EnOrderDirection.ASC
        });


        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation> { new ServiceReference1.clsColumnTotalOperation
        {
            _ColumnName = "*",
            _AsName = "TotalRecord",
            _Format = ServiceReference1.ColumnFormat.Int,
            _ColumnTotalOperation = ServiceReference1.EnColumnTotalOperation.Count
        } };

        return ReportMarketerFennotro(FiscalYear, ReportCode, _ArrSearchField, _ArrOrderby, PageSize, PageIndex, _ArrColumnTotalOperation);
    }
    /// <summary>
    /// Sale-assistant date sync. It applies the same DateTraking rules as
    /// SyncTablesMarketerFennotro and adds a UserID equality filter when UserID is not 0, so the
    /// default 0 means all users. Filters are added in order: date, caller fields, then UserID. The
    /// request goes to ReportAssistantSale with the IMEI and an empty totals list.
    /// </summary>
    [WebMethod]
    public ViewResult SyncTablesAssistantSaleOffline(string FiscalYear, string ReportCode, int PageSize, int PageIndex, string DateTraking, ClassSearchField[] SearchFields, string IMEI, int UserID = 0)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        if (DateTraking.Length > 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "DateTraking",
                ColumnValuek__BackingField = new List<object> { DateTraking },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.DateTime,
                EOperatork__BackingField = ServiceReference1.EnOperator.More
            });
        }
        if (SearchFields != null)
        {
            foreach (ClassSearchField searchField in SearchFields)
            {
                _ArrSearchField.Add(new ServiceReference1.clsSearchField
                {
                    _TableName = "",
                    _ColumnName = searchField.ColumnName,
                    ColumnValuek__BackingField = searchField.ColumnValues.ToList(),
                    EColumnDataTypek__BackingField = GetEnColumnDataType(searchField.ColumnDataType),
                    EOperatork__BackingField = GetEnOperator(searchField.Operation),
                    TextHeaderk__BackingField = searchField.TextHeader
                });
            }
        }

        if (UserID != 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "UserID",
                ColumnValuek__BackingField = new List<object> { UserID },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
                EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
                TextHeaderk__BackingField = "UserID"
            });
        }

        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        if (DateTraking.Length > 0)
            _ArrOrderby.Add(new ServiceReference1.clsOrderby
            {
                _TableName = "",
                _ColumnName = "DateTraking",
                EOrderDirectionk__BackingField = ServiceReference1.EnOrderDirection.ASC
            });

        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation>();
        return ReportAssistantSale(FiscalYear, ReportCode, _ArrSearchField, _ArrOrderby, PageSize, PageIndex, _ArrColumnTotalOperation, IMEI);
    }

    /// <summary>
    /// Builds the same filters and sort as SyncTablesAssistantSaleOffline but sends them through
    /// ReportDashboardFennotro. That helper's EnSumData rule applies, so PageIndex 0 sends 2 there
    /// instead of 1.
    /// </summary>
    [WebMethod]
    public ViewResult SyncTablesCRMSMS(string FiscalYear, string ReportCode, int PageSize, int PageIndex, string DateTraking, ClassSearchField[] SearchFields, string IMEI, int UserID = 0)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        if (DateTraking.Length > 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "DateTraking",
                ColumnValuek__BackingField = new List<object> { DateTraking },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.DateTime,
                EOperatork__BackingField = ServiceReference1.EnOperator.More
            });
        }
        if (SearchFields != null)
        {
            foreach (ClassSearchField searchField in SearchFields)
            {
                _ArrSearchField.Add(new ServiceReference1.clsSearchField
                {
                    _TableName = "",
                    _ColumnName = searchField.ColumnName,
                    ColumnValuek__BackingField = searchField.ColumnValues.ToList(),
                    EColumnDataTypek__BackingField = GetEnColumnDataType(searchField.ColumnDataType),
                    EOperatork__BackingField = GetEnOperator(searchField.Operation),
                    TextHeaderk__BackingField = searchField.TextHeader
                });
            }
        }

        if (UserID != 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "UserID",
                ColumnValuek__BackingField = new List<object> { UserID },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
                EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
                TextHeaderk__BackingField = "UserID"
            });
        }

        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        if (DateTraking.Length > 0)
            _ArrOrderby.Add(new ServiceReference1.clsOrderby
            {
                _TableName = "",
                _ColumnName = "DateTraking",
                EOrderDirectionk__BackingField = ServiceReference1.EnOrderDirection.ASC
            });

        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation>();
        return ReportDashboardFennotro(FiscalYear, ReportCode, _ArrSearchField, _ArrOrderby, PageSize, PageIndex, _ArrColumnTotalOperation);
    }
    /// <summary>
    /// Tracking-number sync for the sale assistant. TrakingNumber -1 switches off both the tracking
    /// filter and its sort, while 0 still filters for numbers above 0. UserID 0 and Year 0 likewise
    /// mean no user filter and no year filter. Filters are added in order: tracking, caller fields,
    /// user, year. The request goes to ReportAssistantSale with the IMEI.
    /// </summary>
    [WebMethod]
    public ViewResult SyncTablesNewAssistantSaleOffline(string FiscalYear, string ReportCode, int PageSize, int PageIndex, long TrakingNumber, ClassSearchField[] SearchFields, string IMEI, int UserID = 0, int Year = 0)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        if (TrakingNumber != -1)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "TrakingNumber",
                ColumnValuek__BackingField = new List<object> { TrakingNumber },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
                EOperatork__BackingField = ServiceReference1.EnOperator.More
            });
        }
        if (SearchFields != null)
        {
            foreach (ClassSearchField searchField in SearchFields)
            {
                _ArrSearchField.Add(new ServiceReference1.clsSearchField
                {
                    _TableName = "",
                    _ColumnName = searchField.ColumnName,
                    ColumnValuek__BackingField = searchField.ColumnValues.ToList(),
                    EColumnDataTypek__BackingField = GetEnColumnDataType(searchField.ColumnDataType),
                    EOperatork__BackingField = GetEnOperator(searchField.Operation),
                    TextHeaderk__BackingField = searchField.TextHeader
                });
            }
        }
        if (UserID != 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "UserID",
                ColumnValuek__BackingField = new List<object> { UserID },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
                EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
                TextHeaderk__BackingField = "UserID"
            });
        }
        if (Year != 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "Year",
                ColumnValuek__BackingField = new List<object> { Year },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
                EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
                TextHeaderk__BackingField = "Year"
            });
        }
        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        if (TrakingNumber != -1)
            _ArrOrderby.Add(new ServiceReference1.clsOrderby
            {
                _TableName = "",
                _ColumnName = "TrakingNumber",
                EOrderDirectionk__BackingField = ServiceReference1.EnOrderDirection.ASC
            });

        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation>();
        return ReportAssistantSale(FiscalYear, ReportCode, _ArrSearchField, _ArrOrderby, PageSize, PageIndex, _ArrColumnTotalOperation, IMEI);
    }

    /// <summary>
    /// Tracking-number counterpart of SyncTablesCRMSMS. -1 means no tracking filter or sort, UserID
    /// 0 means no user filter, and the request goes through ReportDashboardFennotro. Unlike
    /// SyncTablesNewAssistantSaleOffline, it has no Year filter.
    /// </summary>
    [WebMethod]
    public ViewResult SyncTablesNewCRMSMS(string FiscalYear, string ReportCode, int PageSize, int PageIndex, long TrakingNumber, ClassSearchField[] SearchFields, string IMEI, int UserID = 0)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        if (TrakingNumber != -1)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "TrakingNumber",
                ColumnValuek__BackingField = new List<object> { TrakingNumber },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
                EOperatork__BackingField = ServiceReference1.EnOperator.More
            });
        }
        if (SearchFields != null)
        {
            foreach (ClassSearchField searchField in SearchFields)
            {
                _ArrSearchField.Add(new ServiceReference1.clsSearchField
                {
                    _TableName = "",
                    _ColumnName = searchField.ColumnName,
                    ColumnValuek__BackingField = searchField.ColumnValues.ToList(),
                    EColumnDataTypek__BackingField = GetEnColumnDataType(searchField.ColumnDataType),
                    EOperatork__BackingField = GetEnOperator(searchField.Operation),
                    TextHeaderk__BackingField = searchField.TextHeader
                });
            }
        }
        if (UserID != 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "UserID",
                ColumnValuek__BackingField = new List<object> { UserID },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
                EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
                TextHeaderk__BackingField = "UserID"
            });
        }
        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        if (TrakingNumber != -1)
            _ArrOrderby.Add(new ServiceReference1.clsOrderby
            {
                _TableName = "",
                _ColumnName = "TrakingNumber",
                EOrderDirectionk__BackingField = ServiceReference1.EnOrderDirection.ASC
            });

        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation>();
        return ReportDashboardFennotro(FiscalYear, ReportCode, _ArrSearchField, _ArrOrderby, PageSize, PageIndex, _ArrColumnTotalOperation);
    }

    /// <summary>
    /// Returns a row count only. It requests a Count over ColumnName named TotalRecord with page
    /// size 0 and page 1, which sends EnSumData 4. It then clears Data, so the reply carries
    /// Result, messages and DataSum. The date and user filters follow
    /// SyncTablesAssistantSaleOffline, but no caller search fields are accepted.
    /// </summary>
    [WebMethod]
    public ViewResult SyncTotalRecordAssistantSaleOffline(string FiscalYear, string ReportCode, string ColumnName, string DateTraking, string IMEI, int UserID = 0)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        if (DateTraking.Length > 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "DateTraking",
                ColumnValuek__BackingField = new List<object> { DateTraking },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.DateTime,
                EOperatork__BackingField = ServiceReference1.EnOperator.More,
                TextHeaderk__BackingField = "DateTraking"
            });
        }
        if (UserID != 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "UserID",
                ColumnValuek__BackingField = new List<object> { UserID },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
                EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
                TextHeaderk__BackingField = "UserID"
            });
        }
        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation> { new ServiceReference1.clsColumnTotalOperation
        {
            _ColumnName = ColumnName,
            _AsName = "TotalRecord",
            _Format = ServiceReference1.ColumnFormat.Int,
            _ColumnTotalOperation = ServiceReference1.EnColumnTotalOperation.Count
        } };
        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        // Page size 0 with page index 1. The count travels back in the ref totals list that
        // ReportAssistantSale turns into DataSum.
        ViewResult _ViewResult= ReportAssistantSale(FiscalYear, ReportCode, _ArrSearchField, _ArrOrderby, 0, 1, _ArrColumnTotalOperation, IMEI);
        // Any rows the service returned are dropped here, so they are not serialised back to the
        // client. A failed call already has Data null.
        _ViewResult.Data = null;
        return _ViewResult;
    }
    /// <summary>
    /// Count counterpart of SyncTablesCRMSMS through ReportDashboardFennotro. Page 1 sends
    /// EnSumData 4 there too, and a null count stays null in DataSum.
    /// </summary>
    [WebMethod]
    public ViewResult SyncTotalRecordCRMSMS(string FiscalYear, string ReportCode, string ColumnName, string DateTraking, string IMEI, int UserID = 0)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        if (DateTraking.Length > 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "DateTraking",
                ColumnValuek__BackingField = new List<object> { DateTraking },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.DateTime,
                EOperatork__BackingField = ServiceReference1.EnOperator.More,
                TextHeaderk__BackingField = "DateTraking"
            });
        }
        if (UserID != 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "UserID",
                ColumnValuek__BackingField = new List<object> { UserID },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
                EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
                TextHeaderk__BackingField = "UserID"
            });
        }
        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation> { new ServiceReference1.clsColumnTotalOperation
        {
            _ColumnName = ColumnName,
            _AsName = "TotalRecord",
            _Format = ServiceReference1.ColumnFormat.Int,
            _ColumnTotalOperation = ServiceReference1.EnColumnTotalOperation.Count
        } };
        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        ViewResult _ViewResult = ReportDashboardFennotro(FiscalYear, ReportCode, _ArrSearchField, _ArrOrderby, 0, 1, _ArrColumnTotalOperation);
        _ViewResult.Data = null;
        return _ViewResult;
    }
    /// <summary>
    /// Counts rows above a tracking number, with -1 meaning no tracking filter and UserID 0 meaning
    /// no user filter. Unlike SyncTablesNewAssistantSaleOffline, no Year filter is offered, and
    /// Data is cleared after the call.
    /// </summary>
    [WebMethod]
    public ViewResult SyncTotalRecordNewAssistantSaleOffline(string FiscalYear, string ReportCode, string ColumnName, long TrakingNumber, string IMEI, int UserID = 0)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        if (TrakingNumber != -1)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "TrakingNumber",
                ColumnValuek__BackingField = new List<object> { TrakingNumber },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
                EOperatork__BackingField = ServiceReference1.EnOperator.More,
                TextHeaderk__BackingField = "TrakingNumber"
            });

        }
        if (UserID != 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "UserID",
                ColumnValuek__BackingField = new List<object> { UserID },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
                EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
                TextHeaderk__BackingField = "UserID"
            });
        }
        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation> { new ServiceReference1.clsColumnTotalOperation
        {
            _ColumnName = ColumnName,
            _AsName = "TotalRecord",
            _Format = ServiceReference1.ColumnFormat.Int,
            _ColumnTotalOperation = ServiceReference1.EnColumnTotalOperation.Count
        } };
        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        ViewResult _ViewResult = ReportAssistantSale(FiscalYear, ReportCode, _ArrSearchField, _ArrOrderby, 0, 1, _ArrColumnTotalOperation, IMEI);
        _ViewResult.Data = null;
        return _ViewResult;
    }
    /// <summary>
    /// Count counterpart of SyncTablesNewCRMSMS. It uses the same -1 and 0 rules, goes through
    /// ReportDashboardFennotro and clears Data.
    /// </summary>
    [WebMethod]
    public ViewResult SyncTotalRecordNewCRMSMS(string FiscalYear, string ReportCode, string ColumnName, long TrakingNumber, string IMEI, int UserID = 0)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        if (TrakingNumber != -1)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "TrakingNumber",
                ColumnValuek__BackingField = new List<object> { TrakingNumber },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
                EOperatork__BackingField = ServiceReference1.EnOperator.More,
                TextHeaderk__BackingField = "TrakingNumber"
            });

        }
        if (UserID != 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "UserID",
                ColumnValuek__BackingField = new List<object> { UserID },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
                EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
                TextHeaderk__BackingField = "UserID"
            });
        }
        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation> { new ServiceReference1.clsColumnTotalOperation
        {
            _ColumnName = ColumnName,
            _AsName = "TotalRecord",
            _Format = ServiceReference1.ColumnFormat.Int,
            _ColumnTotalOperation = ServiceReference1.EnColumnTotalOperation.Count
        } };
        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        ViewResult _ViewResult = ReportDashboardFennotro(FiscalYear, ReportCode, _ArrSearchField, _ArrOrderby, 0, 1, _ArrColumnTotalOperation);
        _ViewResult.Data = null;
        return _ViewResult;
    }
    /// <summary>
    /// Count for the date-based marketer sync. An empty DateTraking counts everything, a null one
    /// throws on Length, and ReportMarketerFennotro turns a null count into "0".
    /// </summary>
    [WebMethod]
    public ViewResult SyncTotalRecordMarketerFennotro(string FiscalYear, string ReportCode, string ColumnName, string DateTraking)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        if (DateTraking.Length > 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "DateTraking",
                ColumnValuek__BackingField = new List<object> { DateTraking },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.DateTime,
                EOperatork__BackingField = ServiceReference1.EnOperator.More,
                TextHeaderk__BackingField = "DateTraking"
            });
        }

        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation> { new ServiceReference1.clsColumnTotalOperation
        {
            _ColumnName = ColumnName,
            _AsName = "TotalRecord",
            _Format = ServiceReference1.ColumnFormat.Int,
            _ColumnTotalOperation = ServiceReference1.EnColumnTotalOperation.Count
        } };
        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        ViewResult _ViewResult = ReportMarketerFennotro(FiscalYear, ReportCode, _ArrSearchField, _ArrOrderby, 0, 1, _ArrColumnTotalOperation);
        _ViewResult.Data = null;
        return _ViewResult;
    }
    /// <summary>
    /// Counts every row with TrakingNumber above 0, using Count over "*" and no extra filters.
    /// </summary>
    [WebMethod]
    public ViewResult SyncTotalRecordNewMarketerFennotroTest(string FiscalYear, string ReportCode)
    {
        return SyncTotalRecordNewMarketerFennotro(FiscalYear, ReportCode, "*",0,null);
    }
    /// <summary>
    /// Count for the tracking-number marketer sync. The tracking filter is always present, so -1
    /// has no special meaning here and simply filters for numbers above -1. Caller fields are
    /// appended after it. This method asks for page size 50 rather than 0, then discards Data like
    /// the other count methods.
    /// </summary>
    [WebMethod]
    public ViewResult SyncTotalRecordNewMarketerFennotro(string FiscalYear, string ReportCode, string ColumnName, long TrakingNumber, ClassSearchField[] SearchFields)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        _ArrSearchField.Add(new ServiceReference1.clsSearchField
        {
            _TableName = "",
            _ColumnName = "TrakingNumber",
            ColumnValuek__BackingField = new List<object> { TrakingNumber },
            EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
            EOperatork__BackingField = ServiceReference1.EnOperator.More,
            TextHeaderk__BackingField = "TrakingNumber"
        });

        if (SearchFields != null)
        {
            foreach (ClassSearchField searchField in SearchFields)
            {
                _ArrSearchField.Add(new ServiceReference1.clsSearchField
                {
                    _TableName = "",
                    _ColumnName = searchField.ColumnName,
                    ColumnValuek__BackingField = searchField.ColumnValues.ToList(),
                    EColumnDataTypek__BackingField = GetEnColumnDataType(searchField.ColumnDataType),
                    EOperatork__BackingField = GetEnOperator(searchField.Operation),
                    TextHeaderk__BackingField = searchField.TextHeader
                });
            }
        }

        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation> { new ServiceReference1.clsColumnTotalOperation
        {
            _ColumnName = ColumnName,
            _AsName = "TotalRecord",
            _Format = ServiceReference1.ColumnFormat.Int,
            _ColumnTotalOperation = ServiceReference1.EnColumnTotalOperation.Count
        } };
        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        ViewResult _ViewResult = ReportMarketerFennotro(FiscalYear, ReportCode, _ArrSearchField, _ArrOrderby, 50, 1, _ArrColumnTotalOperation);
        _ViewResult.Data = null;
        return _ViewResult;
    }
    /// <summary>
    /// Finds a report by branch and report ID in the data map and runs it. Caller inputs are
    /// converted up front for the remote branch, but the direct SQL branch receives the raw
    /// SearchFields and Orderbys. The two branches therefore read operator and direction codes
    /// differently; see GetEnOperator and GetEnOperatorSQL. If the data map cannot be loaded the
    /// method returns null. Any exception in the body becomes Result false with a short fixed
    /// message and the exception text.
    /// </summary>
    [WebMethod]
    public ViewResult GetReportDashboardFennotro(Guid CustomerBranchID, string FiscalYear, string Year, Guid ReportID, int PageSize, int PageIndex, ClassSearchField[] SearchFields, ClassOrderby[] Orderbys, ColumnTotalOperation[] ClumnSums)
    {
        ViewResult _ViewResult = null;
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        try
        {
            if (SearchFields != null)
            {
                foreach (ClassSearchField searchField in SearchFields)
                {
                    _ArrSearchField.Add(new ServiceReference1.clsSearchField
                    {
                        _TableName = "",
                        _ColumnName = searchField.ColumnName,
                        ColumnValuek__BackingField = searchField.ColumnValues.ToList(),
                        EColumnDataTypek__BackingField = GetEnColumnDataType(searchField.ColumnDataType),
                        EOperatork__BackingField = GetEnOperator(searchField.Operation),
                        TextHeaderk__BackingField = searchField.TextHeader
                    });
                }
            }

            List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
            if (Orderbys != null)
            {
                foreach (ClassOrderby _ClassOrderby in Orderbys)
                {
                    _ArrOrderby.Add(new ServiceReference1.clsOrderby
                    {
                        _TableName = "",
                        _ColumnName = _ClassOrderby.ColumnName,
                        EOrderDirectionk__BackingField = _ClassOrderby.OrderDirection == "ASC" ? ServiceReference1.EnOrderDirection.ASC : ServiceReference1.EnOrderDirection.DESC
                    });
                }
            }

            List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation>();
            if (ClumnSums != null)
            {
                foreach (ColumnTotalOperation _ColumnTotalOperation in ClumnSums)
                {
                    // Each requested total keeps the caller's column and alias. The operation code
                    // goes through GetEnColumnTotalOperation (1 Sum, 2 Average, 3 Count, anything
                    // else Sum), and _Format is left at its default.
                    _ArrColumnTotalOperation.Add(new ServiceReference1.clsColumnTotalOperation
                    {
                        _ColumnName = _ColumnTotalOperation.ColumnName,
                        _AsName = _ColumnTotalOperation.AsColumnName,
                        _ColumnTotalOperation = GetEnColumnTotalOperation(_ColumnTotalOperation.Operation)
                    });
                }
            }

            // The data map must be loaded before GetSyncRport reads _ServerValidate. A false
            // result skips the lookup and leaves the null set at the start.
            if (CheckDataMapLoaded())
            {
                // The report's stored ReportCode, not the ReportID the caller sent, is what the
                // remote helper receives below.
                localhost.SyncReport _SyncReport = GetSyncRport(CustomerBranchID, ReportID);
                // TypeConnect 0 selects the direct SQL branch against the branch's own database
                // using the report's stored Query and OrderBy. Any other value calls
                // ReportDashboardFennotro with the converted lists.
                if (_SyncReport.TypeConnect == 0)
                    _ViewResult = GetResultSqlConnection(_SyncReport, CustomerBranchID, FiscalYear, Year, _SyncReport.ReportCode, PageSize, PageIndex, SearchFields, Orderbys);
                else
                    _ViewResult = ReportDashboardFennotro(FiscalYear, _SyncReport.ReportCode, _ArrSearchField, _ArrOrderby, PageSize, PageIndex, _ArrColumnTotalOperation);
            }

        }
        catch (Exception ex)
        {
            // The reply for a caught exception has no Data and no DataSum; ExpMessage carries the
            // exception text.
            _ViewResult = new ViewResult { Result = false, ListMessage = new List<ViewMessage> { new ViewMessage { Message = "خطا", ExpMessage = ex.Message } } };
        }
        return _ViewResult;
    }
    /// <summary>
    /// Same lookup and routing as GetReportDashboardFennotro, with two differences. A report
    /// missing from the data map yields ReportNotFoundResult. There is also no try block, so an
    /// error during conversion, such as null ColumnValues, reaches the ASMX runtime and the client
    /// receives a SOAP fault.
    /// </summary>
    [WebMethod]
    public ViewResult GetReportMarketerFennotro(Guid CustomerBranchID, string FiscalYear, string Year, Guid ReportID, int PageSize, int PageIndex, ClassSearchField[] SearchFields, ClassOrderby[] Orderbys, ColumnTotalOperation[] ClumnSums)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        if (SearchFields != null)
        {
            foreach (ClassSearchField searchField in SearchFields)
            {
                _ArrSearchField.Add(new ServiceReference1.clsSearchField
                {
                    _TableName = "",
                    _ColumnName = searchField.ColumnName,
                    ColumnValuek__BackingField = searchField.ColumnValues.ToList(),
                    EColumnDataTypek__BackingField = GetEnColumnDataType(searchField.ColumnDataType),
                    EOperatork__BackingField = GetEnOperator(searchField.Operation),
                    TextHeaderk__BackingField = searchField.TextHeader
                });
            }
        }

        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        if (Orderbys != null)
        {
            foreach (ClassOrderby _ClassOrderby in Orderbys)
            {
                _ArrOrderby.Add(new ServiceReference1.clsOrderby
                {
                    _TableName = "",
                    _ColumnName = _ClassOrderby.ColumnName,
                    EOrderDirectionk__BackingField = _ClassOrderby.OrderDirection == "ASC" ? ServiceReference1.EnOrderDirection.ASC : ServiceReference1.EnOrderDirection.DESC
                });
            }
        }

        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation>();
        if (ClumnSums != null)
        {
            // Totals are converted as in GetReportDashboardFennotro and only reach the remote
            // branch; GetResultSqlConnection computes no totals.
            foreach (ColumnTotalOperation _ColumnTotalOperation in ClumnSums)
            {
                _ArrColumnTotalOperation.Add(new ServiceReference1.clsColumnTotalOperation
                {
                    _ColumnName = _ColumnTotalOperation.ColumnName,
                    _AsName = _ColumnTotalOperation.AsColumnName,
                    _ColumnTotalOperation = GetEnColumnTotalOperation(_ColumnTotalOperation.Operation)
                });
            }
        }

        ViewResult _ViewResult = null;
        if (CheckDataMapLoaded())
        {
            localhost.SyncReport _SyncReport = GetSyncRport(CustomerBranchID, ReportID);
            // GetSyncRport returns null both when the branch is unknown and when no group of a
            // known branch holds the report ID.
            if (_SyncReport == null)
                _ViewResult = ReportNotFoundResult(ReportID);
            else if (_SyncReport.TypeConnect == 0)
                _ViewResult = GetResultSqlConnection(_SyncReport, CustomerBranchID, FiscalYear, Year, _SyncReport.ReportCode, PageSize, PageIndex, SearchFields, Orderbys);
            else
                _ViewResult = ReportMarketerFennotro(FiscalYear, _SyncReport.ReportCode, _ArrSearchField, _ArrOrderby, PageSize, PageIndex, _ArrColumnTotalOperation);
        }
        // Null when CheckDataMapLoaded returned false, since the null initial value is never
        // replaced.
        return _ViewResult;
    }
    /// <summary>
    /// Restaurant counterpart of GetReportMarketerFennotro. The IMEI is passed only on the remote
    /// branch, to ReportAssistantRestaurant, and the direct SQL branch is the same as in the other
    /// GetReport* methods.
    /// </summary>
    [WebMethod]
    public ViewResult GetReportAssistantRestaurant(Guid CustomerBranchID, string FiscalYear, string Year, Guid ReportID, int PageSize, int PageIndex, ClassSearchField[] SearchFields, ClassOrderby[] Orderbys, ColumnTotalOperation[] ClumnSums, string IMEI)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        if (SearchFields != null)
        {
            foreach (ClassSearchField searchField in SearchFields)
            {
                _ArrSearchField.Add(new ServiceReference1.clsSearchField
                {
                    _TableName = "",
                    _ColumnName = searchField.ColumnName,
                    ColumnValuek__BackingField = searchField.ColumnValues.ToList(),
                    EColumnDataTypek__BackingField = GetEnColumnDataType(searchField.ColumnDataType),
                    EOperatork__BackingField = GetEnOperator(searchField.Operation),
                    TextHeaderk__BackingField = searchField.TextHeader
                });
            }
        }

        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        if (Orderbys != null)
        {
            foreach (ClassOrderby _ClassOrderby in Orderbys)
            {
                _ArrOrderby.Add(new ServiceReference1.clsOrderby
                {
                    _TableName = "",
                    _ColumnName = _ClassOrderby.ColumnName,
                    EOrderDirectionk__BackingField = _ClassOrderby.OrderDirection == "ASC" ? ServiceReference1.EnOrderDirection.ASC : ServiceReference1.EnOrderDirection.DESC
                });
            }
        }

        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation>();
        if (ClumnSums != null)
        {
            foreach (ColumnTotalOperation _ColumnTotalOperation in ClumnSums)
            {
                _ArrColumnTotalOperation.Add(new ServiceReference1.clsColumnTotalOperation
                {
                    _ColumnName = _ColumnTotalOperation.ColumnName,
                    _AsName = _ColumnTotalOperation.AsColumnName,
                    _ColumnTotalOperation = GetEnColumnTotalOperation(_ColumnTotalOperation.Operation)
                });
            }
        }
        ViewResult _ViewResult = null;
        if (CheckDataMapLoaded())
        {
            // The same branch and report search as the other GetReport* methods, so all of them
            // share one data-map lookup.
            localhost.SyncReport _SyncReport = GetSyncRport(CustomerBranchID, ReportID);
            if (_SyncReport == null)
                _ViewResult = ReportNotFoundResult(ReportID);
            else if (_SyncReport.TypeConnect == 0)
                _ViewResult = GetResultSqlConnection(_SyncReport, CustomerBranchID, FiscalYear, Year, _SyncReport.ReportCode, PageSize, PageIndex, SearchFields, Orderbys);
            else
                _ViewResult = ReportAssistantRestaurant(FiscalYear, _SyncReport.ReportCode, _ArrSearchField, _ArrOrderby, PageSize, PageIndex, _ArrColumnTotalOperation, IMEI);
        }
        return _ViewResult;
    }

    /// <summary>
    /// Sale-assistant counterpart of GetReportAssistantRestaurant. The remote branch goes to
    /// ReportAssistantSale with the IMEI; a missing report gives ReportNotFoundResult, and there is
    /// no try block.
    /// </summary>
    [WebMethod]
    public ViewResult GetReportAssistantSale(Guid CustomerBranchID, string FiscalYear, string Year, Guid ReportID, int PageSize, int PageIndex, ClassSearchField[] SearchFields, ClassOrderby[] Orderbys, ColumnTotalOperation[] ClumnSums, string IMEI)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        if (SearchFields != null)
        {
            foreach (ClassSearchField searchField in SearchFields)
            {
                _ArrSearchField.Add(new ServiceReference1.clsSearchField
                {
                    _TableName = "",
                    _ColumnName = searchField.ColumnName,
                    ColumnValuek__BackingField = searchField.ColumnValues.ToList(),
                    EColumnDataTypek__BackingField = GetEnColumnDataType(searchField.ColumnDataType),
                    EOperatork__BackingField = GetEnOperator(searchField.Operation),
                    TextHeaderk__BackingField = searchField.TextHeader
                });
            }
        }

        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        if (Orderbys != null)
        {
            foreach (ClassOrderby _ClassOrderby in Orderbys)
            {
                _ArrOrderby.Add(new ServiceReference1.clsOrderby
                {
                    _TableName = "",
                    _ColumnName = _ClassOrderby.ColumnName,
                    EOrderDirectionk__BackingField = _ClassOrderby.OrderDirection == "ASC" ? ServiceReference1.EnOrderDirection.ASC : ServiceReference1.EnOrderDirection.DESC
                });
            }
        }

        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation>();
        if (ClumnSums != null)
        {
            foreach (ColumnTotalOperation _ColumnTotalOperation in ClumnSums)
            {
                _ArrColumnTotalOperation.Add(new ServiceReference1.clsColumnTotalOperation
                {
                    _ColumnName = _ColumnTotalOperation.ColumnName,
                    _AsName = _ColumnTotalOperation.AsColumnName,
                    _ColumnTotalOperation = GetEnColumnTotalOperation(_ColumnTotalOperation.Operation)
                });
            }
        }
        ViewResult _ViewResult = null;
        if (CheckDataMapLoaded())
        {
            localhost.SyncReport _SyncReport = GetSyncRport(CustomerBranchID, ReportID);
            if (_SyncReport == null)
                _ViewResult = ReportNotFoundResult(ReportID);
            else if (_SyncReport.TypeConnect == 0)
                _ViewResult = GetResultSqlConnection(_SyncReport, CustomerBranchID, FiscalYear, Year, _SyncReport.ReportCode, PageSize, PageIndex, SearchFields, Orderbys);
            else
                _ViewResult = ReportAssistantSale(FiscalYear, _SyncReport.ReportCode, _ArrSearchField, _ArrOrderby, PageSize, PageIndex, _ArrColumnTotalOperation, IMEI);
        }
        return _ViewResult;
    }


    /// <summary>
    /// Saves an offline sale-assistant order with its payments and cheques in one
    /// SaveSaleAssistantFactor call. Caller codes arrive as text and are parsed here: CustomerCode
    /// and MarketerCode with long.Parse, item codes with int.Parse, and pay, cheque and item IDs
    /// with Guid.Parse. A malformed value throws, the catch adds its text to the initial
    /// ViewResult, and nothing is sent. MarketerCode is stored as the user ID iDUserr, while
    /// marketerCode goes as 0.
    /// </summary>
    [WebMethod]
    public ViewResult SendOrderAssistantSaleOffline(string FiscalYearID, string MarketerCode, ClassOrder order, ClassOrderItem[] orderItems, ClassPay[] pays, ClassCheque[] cheques, string IMEI)
    {
        ViewResult _ViewResult = new ViewResult();
        try
        {
            ServiceReference1.TasksClient _TasksClient = new ServiceReference1.TasksClient();

            // order.StoreCode must not be null. An empty string gives a null store code, and any
            // other text must parse as an int. order_No is sent as 0; the number the service
            // assigns comes back as Order_No.
            ServiceReference1.clsOrders _clsOrders = new ServiceReference1.clsOrders
            {
                order_No = 0,
                _RecordID = order.OrderID,
                customerCode = long.Parse(order.CustomerCode),
                customerRecordID = order.CustomerRecordID,
                customerName = "",
                marketerCode = 0,
                iDUserr = long.Parse(MarketerCode),
                orderDate = order.OrderDate,
                orderDiscount = order.OrderDiscount,
                description = order.Description,
                operationCode = order.OperationCode,
                storeCode = order.StoreCode.Length != 0 ? (int?)int.Parse(order.StoreCode) : null
            };

            // ObjectToByteArray turns the image's array of boxed numbers into bytes. Without an
            // image, orderImage is left at its default.
            if (order.OrderImage != null)
                _clsOrders.orderImage = ObjectToByteArray(order.OrderImage);
            // The child collections are created before filling, so the save call receives empty
            // lists rather than nulls for documents, cheques and payments the caller did not send.
            _clsOrders._ListOrdersDoc = new List<ServiceReference1.clsOrdersDoc>();
            _clsOrders._ListCheque = new List<ServiceReference1.clsViewCheque>();
            _clsOrders._ListPay = new List<ServiceReference1.clsViewPay>();
            _clsOrders.ViewOrderAddressk__BackingField = new ServiceReference1.clsViewOrderAddress();


            if (pays != null)
            {
                foreach (ClassPay _ClassPay in pays)
                {
                    // Each payment carries its own OrderID parsed from text, but takes the order's
                    // CustomerCode rather than one of its own. MarketerCode is 0, and PayType
                    // comes from the caller.
                    _clsOrders._ListPay.Add(new ServiceReference1.clsViewPay
                    {
                        PayID = _ClassPay.PayID,
                        OrderID = Guid.Parse(_ClassPay.OrderID),
                        CustomerCode = long.Parse(order.CustomerCode),
                        MarketerCode = 0,
                        DateReg = _ClassPay.DateReg,
                        PayType = _ClassPay.PayType,
                        Price = (decimal)_ClassPay.Price,
                        Description = _ClassPay.Description
                    });
                }
            }
            if (cheques != null)
            {
                foreach (ClassCheque _ClassCheque in cheques)
                {
                    // An empty ChequeNumber becomes 0, and any other text must parse as a decimal.
                    // ChequeNumber must not be null, since its Length is read directly.
                    _clsOrders._ListCheque.Add(new ServiceReference1.clsViewCheque
                    {
                        ChequeID = _ClassCheque.ChequeID,
                        OrderID = Guid.Parse(_ClassCheque.OrderID),
                        CustomerCode = long.Parse(order.CustomerCode),
                        MarketerCode = 0,
                        DateReg = _ClassCheque.DateReg,
                        ChequeDate = _ClassCheque.ChequeDate,
                        ChequeNumber = _ClassCheque.ChequeNumber.Length == 0 ? 0 : decimal.Parse(_ClassCheque.ChequeNumber),
                        AccountNo = _ClassCheque.AccountNo,
                        Bank = _ClassCheque.Bank,
                        ChequeType = _ClassCheque.ChequeType,
                        Price = (decimal)_ClassCheque.Price,
                        Description = _ClassCheque.Description
                    });
                }
            }
            List<ServiceReference1.clsOrdersItem> _clsOrdersItems = new List<ServiceReference1.clsOrdersItem>();
            // orderItems must not be null. Unlike pays and cheques it is iterated without a check,
            // so null throws into the catch.
            foreach (ClassOrderItem orderItem in orderItems)
            {
                // Price-type codes 1 to 7 pass through GetTypePrice, and other codes fall back to
                // the enum's zero value. Dimensions come from the caller. coefficientDiagonal,
                // mojoudiKala, typeApproved and tedadBackup are sent as 0, the serial list is
                // empty, and starsharh is an empty string.
                _clsOrdersItems.Add(new ServiceReference1.clsOrdersItem
                {
                    recordID = Guid.Parse(orderItem.OrderItemID),
                    description = orderItem.Description,
                    discount = orderItem.Discount,
                    discountPercent = orderItem.DiscountPercent,
                    dues = orderItem.Dues,
                    duesPercent = orderItem.DuesPercent,
                    itemCode = int.Parse(orderItem.ItemCode),
                    tax = orderItem.Tax,
                    taxPercent = orderItem.TaxPercent,
                    total = orderItem.Total,
                    unitPrice = orderItem.UnitPrice,
                    _ETypePrice = GetTypePrice(orderItem.TypePrice),
                    packet = orderItem.TotalBox,
                    length = orderItem.Length,
                    width = orderItem.Width,
                    diagonal = orderItem.Diagonal,
                    area = orderItem.Area,
                    piece = orderItem.Piece,
                    coefficientDiagonal = 0,
                    mojoudiKala = 0,
                    typeApproved = 0,
                    lstSerial = new List<ServiceReference1.clsSerial>(),
                    tedadBackup = 0,
                    ID_Level1 = orderItem.ID_Level1,
                    ID_Level2 = orderItem.ID_Level2,
                    ID_Level3 = orderItem.ID_Level3,
                    starsharh=string.Empty
                });
            }
            _clsOrders.lstOrdersItem = _clsOrdersItems;
            
            // The reset comes after the whole graph is built, right before the save, so a parse
            // failure above never reaches the remote service.
            _TasksClient.ResetConstractor("SEC00001", "", FiscalYearID);
                
            List<ServiceReference1.ViewDashboardMessage> _ViewDashboardMessages;
            ServiceReference1.clsOrderOut _clsOrderOut = _TasksClient.SaveSaleAssistantFactor(out _ViewDashboardMessages, _clsOrders, FiscalYearID, IMEI);
            List<ViewMessage> msg = new List<ViewMessage>();
            foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in _ViewDashboardMessages)
            {
                msg.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
            }
            // Result is the service's Saved flag and Number its Order_No. The service's messages
            // are returned whether Saved is true or false.
            _ViewResult = new ViewResult { Result = _clsOrderOut.Saved, ListMessage = msg, Number = _clsOrderOut.Order_No };
        }
        catch (Exception ex)
        {
            // The catch adds to the ViewResult created at the start, so Result keeps its default
            // and Number stays unset.
            _ViewResult.ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در ذخیره اطلاعات سفارش سرویس نرم افزار نمونه" });
        }
        return _ViewResult;
    }
    /// <summary>
    /// Saves one payment by sending an otherwise empty order graph through the same
    /// SaveSaleAssistantFactor call used for full orders. A null pay still sends the empty graph.
    /// PayType comes from the caller here, whereas SendPayMarketerFennotro always sends 1.
    /// CustomerCode must parse as a long.
    /// </summary>
    [WebMethod]
    public ViewResult SendPayAssistantSaleOffline(string FiscalYearID, string MarketerCode, ClassPay pay, string IMEI)
    {
        ViewResult _ViewResult = new ViewResult();
        try
        {
            ServiceReference1.TasksClient _TasksClient = new ServiceReference1.TasksClient();

            ServiceReference1.clsOrders _clsOrders = new ServiceReference1.clsOrders();
            _clsOrders.lstOrdersItem = new List<ServiceReference1.clsOrdersItem>();
            _clsOrders._ListCheque = new List<ServiceReference1.clsViewCheque>();
            _clsOrders._ListPay = new List<ServiceReference1.clsViewPay>();
            _clsOrders._ListOrdersDoc = new List<ServiceReference1.clsOrdersDoc>();
            if (pay != null)
            {
                _clsOrders._ListPay.Add(new ServiceReference1.clsViewPay
                {
                    PayID = pay.PayID,
                    CustomerCode = long.Parse(pay.CustomerCode),
                    MarketerCode = 0,
                    DateReg = pay.DateReg,
                    PayType = pay.PayType,
                    Price = (decimal)pay.Price,
                    Description = pay.Description
                });
            }

            _TasksClient.ResetConstractor("SEC00001", "", FiscalYearID);

            List<ServiceReference1.ViewDashboardMessage> _ViewDashboardMessages;
            ServiceReference1.clsOrderOut _clsOrderOut = _TasksClient.SaveSaleAssistantFactor(out _ViewDashboardMessages, _clsOrders, FiscalYearID, IMEI);
            List<ViewMessage> msg = new List<ViewMessage>();
            foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in _ViewDashboardMessages)
            {
                msg.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
            }
            _ViewResult = new ViewResult { Result = _clsOrderOut.Saved, ListMessage = msg, Number = _clsOrderOut.Order_No };
        }
        catch (Exception ex)
        {
            _ViewResult.ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در ذخیره اطلاعات سفارش سرویس نرم افزار نمونه" });
        }
        return _ViewResult;
    }
    /// <summary>
    /// Cheque counterpart of SendPayAssistantSaleOffline, with the same empty-graph approach and
    /// ChequeNumber rule. The reply also carries HasManualPrint and FishNo from the save result.
    /// </summary>
    [WebMethod]
    public ViewResult SendChequeAssistantSaleOffline(string FiscalYearID, string MarketerCode, ClassCheque cheque, string IMEI)
    {
        ViewResult _ViewResult = new ViewResult();
        try
        {
            ServiceReference1.TasksClient _TasksClient = new ServiceReference1.TasksClient();

            ServiceReference1.clsOrders _clsOrders = new ServiceReference1.clsOrders();
            _clsOrders.lstOrdersItem = new List<ServiceReference1.clsOrdersItem>();
            _clsOrders._ListCheque = new List<ServiceReference1.clsViewCheque>();
            _clsOrders._ListPay = new List<ServiceReference1.clsViewPay>();
            _clsOrders._ListOrdersDoc = new List<ServiceReference1.clsOrdersDoc>();
            if (cheque != null)
            {
                _clsOrders._ListCheque.Add(new ServiceReference1.clsViewCheque
                {
                    ChequeID = cheque.ChequeID,
                    CustomerCode = long.Parse(cheque.CustomerCode),
                    MarketerCode = 0,
                    DateReg = cheque.DateReg,
                    ChequeDate = cheque.ChequeDate,
                    ChequeNumber = cheque.ChequeNumber.Length == 0 ? 0 : decimal.Parse(cheque.ChequeNumber),
                    AccountNo = cheque.AccountNo,
                    Bank = cheque.Bank,
                    ChequeType = cheque.ChequeType,
                    Price = (decimal)cheque.Price,
                    Description = cheque.Description
                });
            }
            
            _TasksClient.ResetConstractor("SEC00001", "", FiscalYearID);

            List<ServiceReference1.ViewDashboardMessage> _ViewDashboardMessages;
            ServiceReference1.clsOrderOut _clsOrderOut = _TasksClient.SaveSaleAssistantFactor(out _ViewDashboardMessages, _clsOrders, FiscalYearID, IMEI);
            List<ViewMessage> msg = new List<ViewMessage>();
            foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in _ViewDashboardMessages)
            {
                msg.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
            }
            _ViewResult = new ViewResult { Result = _clsOrderOut.Saved,HasManualPrint=_clsOrderOut.HasManualPrint,FishNo=_clsOrderOut.Fish_No, ListMessage = msg, Number = _clsOrderOut.Order_No };
        }
        catch (Exception ex)
        {
            _ViewResult.ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در ذخیره اطلاعات سفارش سرویس نرم افزار نمونه" });
        }
        return _ViewResult;
    }
    /// <summary>
    /// Sends voucher lines as one accounting document inside an otherwise empty order graph, saved
    /// with SaveSaleAssistantFactor. The reply carries HasManualPrint and FishNo like the cheque
    /// variant.
    /// </summary>
    [WebMethod]
    public ViewResult SendVoucherAssistantSaleOffline(string FiscalYearID, string MarketerCode, ClassVoucher[] vouchers, string IMEI)
    {
        ViewResult _ViewResult = new ViewResult();
        try
        {
            ServiceReference1.TasksClient _TasksClient = new ServiceReference1.TasksClient();

            ServiceReference1.clsOrders _clsOrders = new ServiceReference1.clsOrders();
            _clsOrders.lstOrdersItem = new List<ServiceReference1.clsOrdersItem>();
            _clsOrders._ListCheque = new List<ServiceReference1.clsViewCheque>();
            _clsOrders._ListPay = new List<ServiceReference1.clsViewPay>();
            _clsOrders._ListOrdersDoc = new List<ServiceReference1.clsOrdersDoc>();
            if (vouchers != null)
            {
                // All vouchers share this one document. Each pass overwrites _date and _docNo, so
                // the document keeps the last voucher's Date and VoucherNo, while every voucher
                // adds one line. Vouchers numbered 7 then 8 give one document numbered 8 with two
                // lines.
                ServiceReference1.clsOrdersDoc _clsOrdersDoc = new ServiceReference1.clsOrdersDoc();
                foreach (ClassVoucher voucher in vouchers)
                {
                    _clsOrdersDoc._date = voucher.Date;
                    _clsOrdersDoc._docNo = voucher.VoucherNo;
                    // The line list is created on the first voucher. An empty vouchers array
                    // therefore adds a document whose line list is still null.
                    if (_clsOrdersDoc._ListOrdersDocItem == null)
                        _clsOrdersDoc._ListOrdersDocItem = new List<ServiceReference1.clsOrdersDocItem>();
                    _clsOrdersDoc._ListOrdersDocItem.Add(new ServiceReference1.clsOrdersDocItem
                    {
                        _radif = voucher.VoucherIndex,
                        _RecordID = voucher.RecordID,
                        _sharh = voucher.Description,
                        _code = voucher.AccountCode,
                        _bedeh = voucher.Debtor,
                        _bestan = voucher.Creditor
                    });
                }
                _clsOrders._ListOrdersDoc.Add(_clsOrdersDoc);
            }

            _TasksClient.ResetConstractor("SEC00001", "", FiscalYearID);

            List<ServiceReference1.ViewDashboardMessage> _ViewDashboardMessages;
            ServiceReference1.clsOrderOut _clsOrderOut = _TasksClient.SaveSaleAssistantFactor(out _ViewDashboardMessages, _clsOrders, FiscalYearID, IMEI);
            List<ViewMessage> msg = new List<ViewMessage>();
            foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in _ViewDashboardMessages)
            {
                msg.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
            }
            _ViewResult = new ViewResult { Result = _clsOrderOut.Saved, HasManualPrint = _clsOrderOut.HasManualPrint, FishNo = _clsOrderOut.Fish_No, ListMessage = msg, Number = _clsOrderOut.Order_No };
        }
        catch (Exception ex)
        {
            _ViewResult.ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در ذخیره اطلاعات سفارش سرویس نرم افزار نمونه" });
        }
        return _ViewResult;
    }

    /// <summary>
    /// Test read through ReportMarketerFennotro. A non-empty ParentColumn1 adds a string
    /// greater-or-equal filter with ParentValue1, and a non-empty ParentColumn2 adds a string
    /// less-or-equal filter with ParentValue2. Both column names must be non-null, since their
    /// Length is read. It returns 50 rows of page 1 with no sort or totals.
    /// </summary>
    [WebMethod]
    public ViewResult GetReportTestMarketer(string FiscalYear, string ReportCode, string ParentColumn1, string ParentValue1, string ParentColumn2, string ParentValue2)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation>();
        
        if (ParentColumn1.Length > 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = ParentColumn1,
                ColumnValuek__BackingField = new List<object> { ParentValue1 },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.String,
                EOperatork__BackingField = ServiceReference1.EnOperator.MoreEqual,
                TextHeaderk__BackingField = ParentColumn1
            });
        }
        if (ParentColumn2.Length > 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = ParentColumn2,
                ColumnValuek__BackingField = new List<object> { ParentValue2 },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.String,
                EOperatork__BackingField = ServiceReference1.EnOperator.LessEqual,
                TextHeaderk__BackingField = ParentColumn2
            });
        }
        
        return ReportMarketerFennotro(FiscalYear, ReportCode, _ArrSearchField, _ArrOrderby, 50, 1, _ArrColumnTotalOperation);
    }
    /// <summary>
    /// Test read through ReportAssistantSale with a fixed IMEI. It adds up to two equality filters
    /// on caller-named columns, typed Int, while their values are sent as the caller's strings. It
    /// returns 50 rows of page 1.
    /// </summary>
    [WebMethod]
    public ViewResult GetReportTestAssistantSale(string FiscalYear, string ReportCode, string ParentColumn1, string ParentValue1, string ParentColumn2, string ParentValue2)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation>();

        if (ParentColumn1.Length > 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = ParentColumn1,
                ColumnValuek__BackingField = new List<object> { ParentValue1 },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
                EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
                TextHeaderk__BackingField = ParentColumn1
            });
        }
        if (ParentColumn2.Length > 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = ParentColumn2,
                ColumnValuek__BackingField = new List<object> { ParentValue2 },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
                EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
                TextHeaderk__BackingField = ParentColumn2
            });
        }
        
        string IMEI = "123456";
        return ReportAssistantSale(FiscalYear, ReportCode, _ArrSearchField, _ArrOrderby, 50, 1, _ArrColumnTotalOperation, IMEI);
    }
    /// <summary>
    /// A non-empty search adds a Like filter on the name column typed DateTime. A Mode equal to 1
    /// filter is always added. search must not be null.
    /// </summary>
    [WebMethod]
    public ViewResult GetReportTestAssistantRestaurant(string FiscalYear, string ReportCode, string search)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation>();

        if (search.Length > 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = "name",
                ColumnValuek__BackingField = new List<object> { search },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.DateTime,
                EOperatork__BackingField = ServiceReference1.EnOperator.Like,
                TextHeaderk__BackingField = "name"
            });
        }
        _ArrSearchField.Add(new ServiceReference1.clsSearchField
        {
            _TableName = "",
            _ColumnName = "Mode",
            ColumnValuek__BackingField = new List<object> { 1 },
            EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
            EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
            TextHeaderk__BackingField = "Mode"
        });
         
        string IMEI = "123456";
        return ReportAssistantRestaurant(FiscalYear, ReportCode, _ArrSearchField, _ArrOrderby, 50, 1, _ArrColumnTotalOperation, IMEI);
    }
    /// <summary>
    /// Dashboard counterpart of GetReportTestAssistantSale. It uses the same two optional Int
    /// equality filters and 50 rows of page 1, through ReportDashboardFennotro and without an IMEI.
    /// </summary>
    [WebMethod]
    public ViewResult GetReportTestDashbaoard(string FiscalYear, string ReportCode, string ParentColumn1, string ParentValue1, string ParentColumn2, string ParentValue2)
    {
        List<ServiceReference1.clsSearchField> _ArrSearchField = new List<ServiceReference1.clsSearchField>();
        List<ServiceReference1.clsOrderby> _ArrOrderby = new List<ServiceReference1.clsOrderby>();
        List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation>();

        if (ParentColumn1.Length > 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = ParentColumn1,
                ColumnValuek__BackingField = new List<object> { ParentValue1 },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
                EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
                TextHeaderk__BackingField = ParentColumn1
            });
        }
        if (ParentColumn2.Length > 0)
        {
            _ArrSearchField.Add(new ServiceReference1.clsSearchField
            {
                _TableName = "",
                _ColumnName = ParentColumn2,
                ColumnValuek__BackingField = new List<object> { ParentValue2 },
                EColumnDataTypek__BackingField = ServiceReference1.EnColumnDataType.Int,
                EOperatork__BackingField = ServiceReference1.EnOperator.Equally,
                TextHeaderk__BackingField = ParentColumn2
            });
        }
        return ReportDashboardFennotro(FiscalYear, ReportCode, _ArrSearchField, _ArrOrderby, 50, 1, _ArrColumnTotalOperation);
    }


    /// <summary>
    /// Converts an array of boxed numbers to bytes through a signed byte, so each item must fit
    /// -128 to 127, and negatives wrap: -1 becomes 255. The first item that cannot convert, such as
    /// 200 or non-numeric text, silently ends the loop and the bytes before it are returned, so [1,
    /// 2, 200, 4] gives [1, 2]. A null array gives null.
    /// </summary>
    private byte[] ObjectToByteArray(object[] obj)
    {
        if (obj == null)
            return null;
        List<byte> _List = new List<byte>();
        try
        {
            foreach (object item in obj)
            {
                _List.Add((byte)Convert.ToSByte(item));
            }
        }
        catch (Exception)
        {
        }
        return _List.ToArray();
    }

    #region Maketer

    /// <summary>
    /// Saves a marketer order through SaveVisitorFactor, which takes no IMEI. Unlike the
    /// sale-assistant save, MarketerCode fills marketerCode on the order and on every payment and
    /// cheque. Payment and cheque types are always 1, item dimensions are all 0, and an item may
    /// point at a parent item. Result starts false, so a caught exception reports false explicitly.
    /// </summary>
    [WebMethod]
    public ViewResult SendOrderMarketerFennotro(string FiscalYearID, string MarketerCode, ClassOrder order, ClassOrderItem[] orderItems, ClassPay[] pays, ClassCheque[] cheques)
    {
        ViewResult _ViewResult = new ViewResult { Result = false };
        try
        {
            ServiceReference1.TasksClient _TasksClient = new ServiceReference1.TasksClient();

            // The order address is sent with empty strings, zero IDs and Guid.Empty in every field
            // rather than left null. The image is converted even when null, giving null.
            ServiceReference1.clsOrders _clsOrders = new ServiceReference1.clsOrders
            {
                customerRecordID = order.CustomerRecordID,
                _RecordID = order.OrderID,
                customerCode = long.Parse(order.CustomerCode),
                customerName = "",
                marketerCode = long.Parse(MarketerCode),
                orderDate = order.OrderDate,
                orderDiscount = order.OrderDiscount,
                description = order.Description,
                storeCode = order.StoreCode.Length != 0 ? (int?)int.Parse(order.StoreCode) : null,
                orderImage = ObjectToByteArray(order.OrderImage),
                orderTime = String.Empty,
                ViewOrderAddressk__BackingField = new ServiceReference1.clsViewOrderAddress()
                {
                    AddressIDk__BackingField = Guid.Empty,
                    Addressk__BackingField = String.Empty,
                    CityIDk__BackingField = 0,
                    CodeCityk__BackingField = String.Empty,
                    DeliveryMessagek__BackingField = String.Empty,
                    DeliveryTimek__BackingField = String.Empty,
                    FullNamek__BackingField = String.Empty,
                    Locationk__BackingField = String.Empty,
                    Mobilek__BackingField = String.Empty,
                    OrderIDk__BackingField = Guid.Empty,
                    Phonek__BackingField = String.Empty,
                    PostalCodek__BackingField = String.Empty,
                    StateIDk__BackingField = 0,
                    ZoneIDk__BackingField = 0,
                    ZoneNamek__BackingField = String.Empty,
                }
            };
            // Only cheque and payment lists are created here; lstOrdersItem is set after the item
            // loop.
            _clsOrders._ListCheque = new List<ServiceReference1.clsViewCheque>();
            _clsOrders._ListPay = new List<ServiceReference1.clsViewPay>();

            if (pays != null)
            {
                foreach (ClassPay _ClassPay in pays)
                {
                    _clsOrders._ListPay.Add(new ServiceReference1.clsViewPay
                    {
                        PayID = _ClassPay.PayID,
                        OrderID = Guid.Parse(_ClassPay.OrderID),
                        CustomerCode = long.Parse(order.CustomerCode),
                        MarketerCode = long.Parse(MarketerCode),
                        DateReg = _ClassPay.DateReg,
                        PayType = 1,
                        Price = (decimal)_ClassPay.Price,
                        Description = _ClassPay.Description
                    });
                }
            }
            if (cheques != null)
            {
                foreach (ClassCheque _ClassCheque in cheques)
                {
                    _clsOrders._ListCheque.Add(new ServiceReference1.clsViewCheque
                    {
                        ChequeID = _ClassCheque.ChequeID,
                        OrderID = Guid.Parse(_ClassCheque.OrderID),
                        CustomerCode = long.Parse(order.CustomerCode),
                        MarketerCode = long.Parse(MarketerCode),
                        DateReg = _ClassCheque.DateReg,
                        ChequeDate = _ClassCheque.ChequeDate,
                        ChequeNumber = _ClassCheque.ChequeNumber.Length == 0 ? 0 : decimal.Parse(_ClassCheque.ChequeNumber),
                        AccountNo = _ClassCheque.AccountNo,
                        Bank = _ClassCheque.Bank,
                        ChequeType = 1,
                        Price = (decimal)_ClassCheque.Price,
                        Description = _ClassCheque.Description
                    });
                }
            }
            List<ServiceReference1.clsOrdersItem> _clsOrdersItems = new List<ServiceReference1.clsOrdersItem>();
            foreach (ClassOrderItem orderItem in orderItems)
            {
                // A null or empty RelatedOrderItemID gives no parent, and any other text must
                // parse as a Guid. The price type goes through GetTypePrice as in the
                // sale-assistant save.
                _clsOrdersItems.Add(new ServiceReference1.clsOrdersItem
                {
                    recordID = Guid.Parse(orderItem.OrderItemID),
                    description = orderItem.Description,
                    discount = orderItem.Discount,
                    discountPercent = orderItem.DiscountPercent,
                    dues = orderItem.Dues,
                    duesPercent = orderItem.DuesPercent,
                    itemCode = int.Parse(orderItem.ItemCode),
                    tax = orderItem.Tax,
                    taxPercent = orderItem.TaxPercent,
                    total = orderItem.Total,
                    packet = orderItem.TotalBox,
                    unitPrice = orderItem.UnitPrice,
                    _ETypePrice = GetTypePrice(orderItem.TypePrice),
                    piece = 0.0,
                    width = 0.0,
                    diagonal = 0.0,
                    area = 0.0,
                    coefficientDiagonal = 0.0,
                    length = 0.0,
                    typeApproved = 0,
                    mojoudiKala = 0,
                    lstSerial = new List<ServiceReference1.clsSerial>(),
                    tedadBackup = 0,
                    parent_recordID = orderItem.RelatedOrderItemID == null ? (Guid?)null : orderItem.RelatedOrderItemID.Length == 0 ? (Guid?)null : Guid.Parse(orderItem.RelatedOrderItemID)
                });
            }
            _clsOrders.lstOrdersItem = _clsOrdersItems;

            _TasksClient.ResetConstractor("SEC00001", "", FiscalYearID);

            List<ServiceReference1.ViewDashboardMessage> _ViewDashboardMessages;
            ServiceReference1.clsOrderOut _clsOrderOut = _TasksClient.SaveVisitorFactor(out _ViewDashboardMessages, _clsOrders, FiscalYearID);
            List<ViewMessage> msg = new List<ViewMessage>();
            foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in _ViewDashboardMessages)
            {
                msg.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
            }
            _ViewResult = new ViewResult { Result = _clsOrderOut.Saved, ListMessage = msg, Number = _clsOrderOut.Order_No };
        }
        catch (Exception ex)
        {
            _ViewResult.ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در ذخیره اطلاعات سفارش سرویس نرم افزار نمونه" });
        }
        return _ViewResult;
    }
    /// <summary>
    /// Saves a batch of GPS points through SaveVisitorPoint. MarketerCode is parsed once per point,
    /// so an empty or null batch never parses it. TimePoint is read with DateTime.Parse, which uses
    /// the server's current culture. Result is the service's boolean, and the service's messages
    /// are returned with it.
    /// </summary>
    [WebMethod]
    public ViewResult SendMarketerGPSPoint(string FiscalYearID, string MarketerCode, ClassGPSPoint[] gpsPoints)
    {
        ViewResult _ViewResult = new ViewResult();
        try
        {
            ServiceReference1.TasksClient _TasksClient = new ServiceReference1.TasksClient();
            _TasksClient.ResetConstractor("SEC00001", "", FiscalYearID);

            List<ServiceReference1.ViewDashboardMessage> _ViewDashboardMessages;

            List<ServiceReference1.clsViewMarketerPoint> _clsViewMarketerPoints = new List<ServiceReference1.clsViewMarketerPoint>();
            
            if (gpsPoints != null)
            {
                foreach (ClassGPSPoint _gpsPoint in gpsPoints)
                {
                    _clsViewMarketerPoints.Add(new ServiceReference1.clsViewMarketerPoint
                    {
                        _MarketerCode = long.Parse(MarketerCode),
                        _Lat = _gpsPoint.Latitude,
                        _Lan = _gpsPoint.Longitude,
                        _Provider = _gpsPoint.Provider,
                        _TimePint = DateTime.Parse(_gpsPoint.TimePoint),
                        _Accuracy=_gpsPoint.Accuracy,
                        _Distance=_gpsPoint.Distance
                    });
                }
            }

            // The points list is sent even when empty, so a null gpsPoints still makes the remote
            // call.
            bool r = _TasksClient.SaveVisitorPoint(out _ViewDashboardMessages, _clsViewMarketerPoints, FiscalYearID);
            List<ViewMessage> msg = new List<ViewMessage>();
            foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in _ViewDashboardMessages)
            {
                msg.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
            }
            _ViewResult = new ViewResult { Result = r, ListMessage = msg };
        }
        catch (Exception ex)
        {
            _ViewResult.ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در ذخیره اطلاعات نقاط سرویس نرم افزار نمونه" });
        }
        return _ViewResult;
    }
    /// <summary>
    /// Sends customer records through SaveSaleAccountDetail. Only RecordID, name, address, phone
    /// and mobile come from the caller. Every other text field goes as an empty string, and the
    /// coordinates and ID_Level1 go as 0.
    /// </summary>
    [WebMethod]
    public ViewResult SendCustomerAssistantSaleOffline(string FiscalYearID, ClassAccountDetail[] accountDetails)
    {
        ViewResult _ViewResult = new ViewResult();
        try
        {
            ServiceReference1.TasksClient _TasksClient = new ServiceReference1.TasksClient();
            _TasksClient.ResetConstractor("SEC00001", "", FiscalYearID);

            List<ServiceReference1.ViewDashboardMessage> _ViewDashboardMessages;

            List<ServiceReference1.clsViewAccountDetail> _clsViewAccountDetails = new List<ServiceReference1.clsViewAccountDetail>();

            if (accountDetails != null)
            {
                foreach (ClassAccountDetail _accountDetail in accountDetails)
                {
                    _clsViewAccountDetails.Add(new ServiceReference1.clsViewAccountDetail
                    {
                        _RecordID = _accountDetail.RecordID,
                        _onvan = _accountDetail.CustomerName,
                        _codeMeli = String.Empty,
                        _Email = String.Empty,
                        webSitek__BackingField = String.Empty,
                        _Postcode = String.Empty,
                        _Address = _accountDetail.Address,
                        Latk__BackingField = 0,
                        Lank__BackingField = 0,
                        _CityCode = String.Empty,
                        _Phone = _accountDetail.Phone,
                        _Mobile = _accountDetail.Mobile,
                        ID_Level1k__BackingField = 0,
                        Bairn1BirthDatek__BackingField = String.Empty,
                        Bairn2BirthDatek__BackingField = String.Empty,
                        Bairn3BirthDatek__BackingField = String.Empty,
                        Bairn4BirthDatek__BackingField = String.Empty,
                        Bairn5BirthDatek__BackingField = String.Empty,
                        Bairn6BirthDatek__BackingField = String.Empty,
                        BirthDatek__BackingField = String.Empty,
                        SpouseBirthDatek__BackingField = String.Empty,
                        MarriageDatek__BackingField = String.Empty
                    });
                }
            }

            bool r = _TasksClient.SaveSaleAccountDetail(out _ViewDashboardMessages, _clsViewAccountDetails, FiscalYearID);
            List<ViewMessage> msg = new List<ViewMessage>();
            foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in _ViewDashboardMessages)
            {
                msg.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
            }
            _ViewResult = new ViewResult { Result = r, ListMessage = msg };
        }
        catch (Exception ex)
        {
            _ViewResult.ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در ذخیره اطلاعات مشترک سرویس نرم افزار نمونه" });
        }
        return _ViewResult;
    }
    /// <summary>
    /// Same field mapping as SendCustomerAssistantSaleOffline except that ID_Level1 carries the
    /// parsed MarketerCode. It saves through SaveVisitorAccountDetail, and MarketerCode is parsed
    /// only when at least one record is present.
    /// </summary>
    [WebMethod]
    public ViewResult SendMarketerAccountDetail(string FiscalYearID, string MarketerCode, ClassAccountDetail[] accountDetails)
    {
        ViewResult _ViewResult = new ViewResult();
        try
        {
            ServiceReference1.TasksClient _TasksClient = new ServiceReference1.TasksClient();
            _TasksClient.ResetConstractor("SEC00001", "", FiscalYearID);

            List<ServiceReference1.ViewDashboardMessage> _ViewDashboardMessages;

            List<ServiceReference1.clsViewAccountDetail> _clsViewAccountDetails = new List<ServiceReference1.clsViewAccountDetail>();

            if (accountDetails != null)
            {
                foreach (ClassAccountDetail _accountDetail in accountDetails)
                {
                    _clsViewAccountDetails.Add(new ServiceReference1.clsViewAccountDetail
                    {
                        _RecordID = _accountDetail.RecordID,
                        _onvan = _accountDetail.CustomerName,
                        _codeMeli = String.Empty,
                        _Email = String.Empty,
                        webSitek__BackingField = String.Empty,
                        _Postcode = String.Empty,
                        _Address = _accountDetail.Address,
                        Latk__BackingField = 0,
                        Lank__BackingField = 0,
                        _CityCode = String.Empty,
                        _Phone = _accountDetail.Phone,
                        _Mobile = _accountDetail.Mobile,
                        ID_Level1k__BackingField = long.Parse(MarketerCode),
                        Bairn1BirthDatek__BackingField = String.Empty,
                        Bairn2BirthDatek__BackingField = String.Empty,
                        Bairn3BirthDatek__BackingField = String.Empty,
                        Bairn4BirthDatek__BackingField = String.Empty,
                        Bairn5BirthDatek__BackingField = String.Empty,
                        Bairn6BirthDatek__BackingField = String.Empty,
                        BirthDatek__BackingField = String.Empty,
                        SpouseBirthDatek__BackingField = String.Empty,
                        MarriageDatek__BackingField = String.Empty
                    });
                }
            }

            bool r = _TasksClient.SaveVisitorAccountDetail(out _ViewDashboardMessages, _clsViewAccountDetails, FiscalYearID);
            List<ViewMessage> msg = new List<ViewMessage>();
            foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in _ViewDashboardMessages)
            {
                msg.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
            }
            _ViewResult = new ViewResult { Result = r, ListMessage = msg };
        }
        catch (Exception ex)
        {
            _ViewResult.ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در ذخیره اطلاعات مشترک سرویس نرم افزار نمونه" });
        }
        return _ViewResult;
    }
    /// <summary>
    /// Copies each visit's VisitDate, VisitTime, IDLevelAfloat, CodeHesab, Ssharh_RecordID and
    /// Description one to one and saves them with SaveVisitorVisitVisitor. A null array sends an
    /// empty list.
    /// </summary>
    [WebMethod]
    public ViewResult SendSaleVisitVisitor(string FiscalYearID, string MarketerCode, clsViewVisitVisitor[] ViewVisitVisitor)
    {
        ViewResult _ViewResult = new ViewResult();
        try
        {
            ServiceReference1.TasksClient _TasksClient = new ServiceReference1.TasksClient();
            _TasksClient.ResetConstractor("SEC00001", "", FiscalYearID);

            List<ServiceReference1.ViewDashboardMessage> _ViewDashboardMessages;

            List<ServiceReference1.clsViewSaveVisitVisitor> _clsViewSaveVisitVisitors = new List<ServiceReference1.clsViewSaveVisitVisitor>();

            if (ViewVisitVisitor != null)
            {
                foreach (clsViewVisitVisitor _VisitVisitor in ViewVisitVisitor)
                {
                    _clsViewSaveVisitVisitors.Add(new ServiceReference1.clsViewSaveVisitVisitor
                    {
                        VisitDatek__BackingField=_VisitVisitor.VisitDate,
                        VisitTimek__BackingField=_VisitVisitor.VisitTime,
                        IDLevelAfloatk__BackingField=_VisitVisitor.IDLevelAfloat,
                        CodeHesabk__BackingField=_VisitVisitor.CodeHesab,
                        Ssharh_RecordIDk__BackingField=_VisitVisitor.Ssharh_RecordID,
                        Descriptionk__BackingField=_VisitVisitor.Description
                    });
                }
            }

            bool r = _TasksClient.SaveVisitorVisitVisitor(out _ViewDashboardMessages, _clsViewSaveVisitVisitors, FiscalYearID);
            List<ViewMessage> msg = new List<ViewMessage>();
            foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in _ViewDashboardMessages)
            {
                msg.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
            }
            _ViewResult = new ViewResult { Result = r, ListMessage = msg };
        }
        catch (Exception ex)
        {
            _ViewResult.ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در ذخیره اطلاعات مشترک سرویس نرم افزار نمونه" });
        }
        return _ViewResult;
    }
    /// <summary>
    /// Same point conversion as SendMarketerGPSPoint, including per-point MarketerCode parsing and
    /// culture-dependent TimePoint parsing, but saved through saveGPSPoint.
    /// </summary>
    [WebMethod]
    public ViewResult SendGPSPoint(string FiscalYearID, string MarketerCode, ClassGPSPoint[] gpsPoints)
    {
        ViewResult _ViewResult = new ViewResult();
        try
        {
            ServiceReference1.TasksClient _TasksClient = new ServiceReference1.TasksClient();
            _TasksClient.ResetConstractor("SEC00001", "", FiscalYearID);

            List<ServiceReference1.ViewDashboardMessage> _ViewDashboardMessages;

            List<ServiceReference1.clsViewMarketerPoint> _clsViewMarketerPoints = new List<ServiceReference1.clsViewMarketerPoint>();

            if (gpsPoints != null)
            {
                foreach (ClassGPSPoint _gpsPoint in gpsPoints)
                {
                    _clsViewMarketerPoints.Add(new ServiceReference1.clsViewMarketerPoint
                    {
                        _MarketerCode = long.Parse(MarketerCode),
                        _Lat = _gpsPoint.Latitude,
                        _Lan = _gpsPoint.Longitude,
                        _Provider = _gpsPoint.Provider,
                        _TimePint = DateTime.Parse(_gpsPoint.TimePoint),
                        _Accuracy = _gpsPoint.Accuracy,
                        _Distance=_gpsPoint.Distance
                    });
                }
            }

            bool r = _TasksClient.saveGPSPoint(out _ViewDashboardMessages,_clsViewMarketerPoints , FiscalYearID);
            List<ViewMessage> msg = new List<ViewMessage>();
            foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in _ViewDashboardMessages)
            {
                msg.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
            }
            _ViewResult = new ViewResult { Result = r, ListMessage = msg };
        }
        catch (Exception ex)
        {
            _ViewResult.ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در ذخیره اطلاعات سفارش سرویس نرم افزار نمونه" });
        }
        return _ViewResult;
    }

    /// <summary>
    /// Builds a fixed one-item order: item "1011", quantity 1, one box, unit price 12000, operation
    /// 10, a fresh order ID. It sends it through SendOrderAssistantRestaurant as user 1, not an
    /// edit, factor 0, with the caller's table number and IMEI. The first argument is a fixed
    /// fiscal-year string.
    /// </summary>
    [WebMethod]
    public ViewResult TestOrderRestaurant(int TableNumber, string IMEI)
    {
        ClassOrder order = new ClassOrder
        {
            CustomerCode = "0",
            CustomerName = "",
            OrderDate = "1395/11/20",
            OperationCode = 10,
            OrderDiscount = 0,
            OrderID = Guid.NewGuid(),
            PrintManual = false,
            StoreCode = "0",
            Description = "",
        };

        List<ClassOrderItem> _ClassOrderItems = new List<ClassOrderItem>();
        _ClassOrderItems.Add(new ClassOrderItem
        {
            RecIndex = 0,
            Radif = 1,
            Description = "",
            Discount = 0,
            DiscountPercent = 0,
            Dues = 0,
            DuesPercent = 0,
            ItemCode = "1011",
            Tax = 0,
            TaxPercent = 0,
            Total = 1,
            TotalBox=1,
            UnitPrice = 12000.0
        });
        return SendOrderAssistantRestaurant("951597510058", 1, TableNumber, false, 10, 0, order, _ClassOrderItems.ToArray(), IMEI);
    }
    /// <summary>
    /// Builds a fixed web-assistant order and saves it through SaveWebAssistantFactor for user 1
    /// and operation 110. The order has two items (3 of item 100111 at 100000 and 2 of item 100112
    /// at 110000), one send cost of 1000 and one payment of 310000 of type 3. New Guids are made on
    /// each call, so every run sends a new order ID.
    /// </summary>
    [WebMethod]
    public ViewResult TestSaveOrderWebAssistant(string FiscalYearID)
    {
        ViewResult _ViewResult = new ViewResult();
        try
        {
            ServiceReference1.TasksClient _TasksClient = new ServiceReference1.TasksClient();

            long customerCode = 120001006;
            long CodeNaghd = 110001;
            long UserID = 1;

            Guid orderID = Guid.NewGuid();
            string orderDate = "1398/04/22";
            List<ServiceReference1.clsOrdersItem> _clsOrdersItems = new List<ServiceReference1.clsOrdersItem>();
            _clsOrdersItems.Add(new ServiceReference1.clsOrdersItem
            {
                recIndex = 0,
                radif = 1,
                description = "شرح ستاره1",
                discount = 0.0,
                discountPercent = 0.0,
                dues = 0.0,
                duesPercent = 0.0,
                itemCode = 100111,
                tax = 0.0,
                taxPercent = 0.0,
                total = 3,
                packet=0,
                unitPrice = 100000.0,
                area = 0,
                coefficientDiagonal = 0,
                diagonal = 0,
                length = 0,
                width = 0,
                piece = 0,
                mojoudiKala = 0,
                lstSerial = new List<ServiceReference1.clsSerial>(),
                tedadBackup = 0,
                recordID=Guid.NewGuid()
            });
            _clsOrdersItems.Add(new ServiceReference1.clsOrdersItem
            {
                recIndex = 0,
                radif = 1,
                description = "شرح ستاره2",
                discount = 0.0,
                discountPercent = 0.0,
                dues = 0.0,
                duesPercent = 0.0,
                itemCode = 100112,
                tax = 0.0,
                taxPercent = 0.0,
                total = 2,
                packet = 0,
                unitPrice = 110000.0,
                area = 0,
                coefficientDiagonal = 0,
                diagonal = 0,
                length = 0,
                width = 0,
                piece = 0,
                mojoudiKala = 0,
                lstSerial = new List<ServiceReference1.clsSerial>(),
                tedadBackup = 0,
                recordID = Guid.NewGuid()
            });

            List<ServiceReference1.clsViewCheque> _ListCheque = new List<ServiceReference1.clsViewCheque>();

            List<ServiceReference1.clsViewOrderCost> _ListOrderCost = new List<ServiceReference1.clsViewOrderCost>();
            // The cost row is keyed by the same orderID as the order and its payment.
            _ListOrderCost.Add(new ServiceReference1.clsViewOrderCost
            {
                RecordIDk__BackingField=orderID,
                CostTypek__BackingField=ServiceReference1.clsUTOrdersCostEnCostType.SendCost,
                Costk__BackingField=1000
                ,CostTitlek__BackingField="هزینه پیک"
            });

            List<ServiceReference1.clsViewPay> _ListPay = new List<ServiceReference1.clsViewPay>();
            _ListPay.Add(new ServiceReference1.clsViewPay
            {
                PayID = Guid.NewGuid(),
                PayType = 3,
                DateReg = orderDate,
                Mablag = 310000,
                Price = 310000,
                Description = "pay ",
                CustomerCode = customerCode,
                CodeNaghd = CodeNaghd,
                OrderID = orderID,
            });

            List<ServiceReference1.clsOrdersDoc> _ListOrdersDoc = new List<ServiceReference1.clsOrdersDoc>();
            ServiceReference1.clsOrders _clsOrders = new ServiceReference1.clsOrders
            {
                lstOrdersItem = _clsOrdersItems,
                _ListPay = _ListPay,
                _ListCheque = _ListCheque,
                _ListOrdersDoc = _ListOrdersDoc,
                _RecordID = orderID,
                customerCode = customerCode,
                orderDate = orderDate,
                description = "فاکتور شماره 1",
                orderDiscount = 0,
                storeCode = 1,
                iDUserr = 1,
                isEdit = false,
                operationCode = 110
            };
            _clsOrders.ListOrderCostk__BackingField = _ListOrderCost;

            _clsOrders.operationCode = 110;
            _TasksClient.ResetConstractor("SEC00001", "", FiscalYearID);
            
            _clsOrders.iDUserr = UserID;

            List<ServiceReference1.ViewDashboardMessage> _ViewDashboardMessages;
            ServiceReference1.clsOrderOut _clsOrderOut = _TasksClient.SaveWebAssistantFactor(out _ViewDashboardMessages, _clsOrders, FiscalYearID);
            List<ViewMessage> msg = new List<ViewMessage>();
            foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in _ViewDashboardMessages)
            {
                msg.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
            }
            _ViewResult = new ViewResult { Result = _clsOrderOut.Saved, ListMessage = msg, Number = _clsOrderOut.Order_No };
        }
        catch (Exception ex)
        {
            _ViewResult.ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در ذخیره اطلاعات سفارش سرویس نرم افزار نمونه" });
        }
        return _ViewResult;
    }

    /// <summary>
    /// Saves a restaurant order through SaveRestaurantAssistantFactor with the caller's IMEI.
    /// CustomerCode uses TryParse, so text that is not an int gives customer 0 rather than an
    /// error. StoreCode and item codes must still parse. TableNumber is stored in miz, and IsEdit,
    /// FactorNO and OperationCode pass through unchanged.
    /// </summary>
    [WebMethod]
    public ViewResult SendOrderAssistantRestaurant(string FiscalYearID, long UserID, int TableNumber, bool IsEdit, int OperationCode, int FactorNO, ClassOrder order, ClassOrderItem[] orderItems, string IMEI)
    {
        ViewResult _ViewResult = new ViewResult();
        try
        {
            ServiceReference1.TasksClient _TasksClient = new ServiceReference1.TasksClient();
            int nCustomerCode = 0;
            int.TryParse(order.CustomerCode, out nCustomerCode);
            
            ServiceReference1.clsOrders _clsOrders = new ServiceReference1.clsOrders
            {
                _RecordID = order.OrderID,
                customerCode = nCustomerCode,
                customerName = order.CustomerName,
                printManual = order.PrintManual,
                factor_No = FactorNO,
                orderDate = order.OrderDate,
                orderDiscount = order.OrderDiscount,
                description = order.Description,
                storeCode = order.StoreCode.Length != 0 ? (int?)int.Parse(order.StoreCode) : null,

            };
            _clsOrders._ListCheque = new List<ServiceReference1.clsViewCheque>();
            _clsOrders._ListPay = new List<ServiceReference1.clsViewPay>();
            _clsOrders.iDUserr = UserID;
            _clsOrders.miz = TableNumber;
            _clsOrders.isEdit = IsEdit;
            _clsOrders.operationCode = OperationCode;

            List<ServiceReference1.clsOrdersItem> _clsOrdersItems = new List<ServiceReference1.clsOrdersItem>();
            // recIndex and radif come from the caller. Dimensions are sent as 0, each item gets an
            // empty serial list, and no price type is set. orderItems must not be null.
            foreach (ClassOrderItem orderItem in orderItems)
            {
                _clsOrdersItems.Add(new ServiceReference1.clsOrdersItem
                {
                    recIndex = orderItem.RecIndex,
                    radif = orderItem.Radif,
                    description = orderItem.Description,
                    discount = orderItem.Discount,
                    discountPercent = orderItem.DiscountPercent,
                    dues = orderItem.Dues,
                    duesPercent = orderItem.DuesPercent,
                    itemCode = int.Parse(orderItem.ItemCode),
                    tax = orderItem.Tax,
                    taxPercent = orderItem.TaxPercent,
                    total = orderItem.Total,
                    packet = orderItem.TotalBox,
                    unitPrice = orderItem.UnitPrice,
                    area = 0, 
                    coefficientDiagonal = 0,
                    diagonal = 0,
                    length = 0,
                    width = 0,
                    piece = 0,
                    mojoudiKala = 0,
                    lstSerial = new List<ServiceReference1.clsSerial>(),
                    tedadBackup = 0
                });
            }
            _clsOrders.lstOrdersItem = _clsOrdersItems;

            _TasksClient.ResetConstractor("SEC00001", "", FiscalYearID);
            _clsOrders.iDUserr = UserID;

            List<ServiceReference1.ViewDashboardMessage> _ViewDashboardMessages;
            ServiceReference1.clsOrderOut _clsOrderOut = _TasksClient.SaveRestaurantAssistantFactor(out _ViewDashboardMessages, _clsOrders, FiscalYearID, IMEI);
            List<ViewMessage> msg = new List<ViewMessage>();
            foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in _ViewDashboardMessages)
            {
                msg.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
            }
            _ViewResult = new ViewResult { Result = _clsOrderOut.Saved, ListMessage = msg, Number = _clsOrderOut.Order_No };
        }
        catch (Exception ex)
        {
            _ViewResult.ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در ذخیره اطلاعات سفارش سرویس نرم افزار نمونه" });
        }
        return _ViewResult;
    }
    /// <summary>
    /// Online sale-assistant save. It works like the restaurant save but has no table number, and
    /// sends the caller's dimensions and serials, a fixed Sale price type, and an item recordID
    /// parsed from OrderItemID. It saves through SaveSaleAssistantFactor. The catch sets Result
    /// false explicitly before adding the message.
    /// </summary>
    [WebMethod]
    public ViewResult SendOrderAssistantSale(string FiscalYearID, long UserID, bool IsEdit, int OperationCode, int FactorNO, ClassOrder order, ClassOrderItem[] orderItems, string IMEI)
    {
        ViewResult _ViewResult = new ViewResult();
        try
        {
            ServiceReference1.TasksClient _TasksClient = new ServiceReference1.TasksClient();
            int nCustomerCode = 0;
            int.TryParse(order.CustomerCode, out nCustomerCode);
            ServiceReference1.clsOrders _clsOrders = new ServiceReference1.clsOrders
            {
                _RecordID = order.OrderID,
                customerCode = nCustomerCode,
                customerName = "",
                printManual = order.PrintManual,
                factor_No = FactorNO,
                orderDate = order.OrderDate,
                orderDiscount = order.OrderDiscount,
                description = order.Description,
                storeCode = order.StoreCode.Length != 0 ? (int?)int.Parse(order.StoreCode) : null,

            };
            _clsOrders._ListCheque = new List<ServiceReference1.clsViewCheque>();
            _clsOrders._ListPay = new List<ServiceReference1.clsViewPay>();
            _clsOrders.iDUserr = UserID;
            _clsOrders.isEdit = IsEdit;
            _clsOrders.operationCode = OperationCode;

            List<ServiceReference1.clsOrdersItem> _clsOrdersItems = new List<ServiceReference1.clsOrdersItem>();
            foreach (ClassOrderItem orderItem in orderItems)
            {
                List<ServiceReference1.clsSerial> _lstSerial = new List<ServiceReference1.clsSerial>();
                // Each serial becomes a clsSerial with a fresh Guid and its ToString text. A null
                // Serials array throws ArgumentNullException in ToList, and the catch reports it.
                foreach (object _serial in orderItem.Serials.ToList())
                {
                    _lstSerial.Add(new ServiceReference1.clsSerial
                    {
                        RecordID=Guid.NewGuid(),
                        Serial=_serial.ToString()
                    });
                }

                _clsOrdersItems.Add(new ServiceReference1.clsOrdersItem
                {
                    recordID=Guid.Parse(orderItem.OrderItemID),
                    recIndex = orderItem.RecIndex,
                    radif = orderItem.Radif,
                    description = orderItem.Description,
                    discount = orderItem.Discount,
                    discountPercent = orderItem.DiscountPercent,
                    dues = orderItem.Dues,
                    duesPercent = orderItem.DuesPercent,
                    itemCode = int.Parse(orderItem.ItemCode),
                    tax = orderItem.Tax,
                    taxPercent = orderItem.TaxPercent,
                    total = orderItem.Total,
                    packet = orderItem.TotalBox,
                    unitPrice = orderItem.UnitPrice,
                    area = orderItem.Area,
                    coefficientDiagonal = orderItem.CoefficientDiagonal,
                    diagonal = orderItem.Diagonal,
                    length = orderItem.Length,
                    width = orderItem.Width,
                    _ETypePrice=ServiceReference1.EnTypeReval.Sale,
                    mojoudiKala = 0,
                    lstSerial = _lstSerial,
                    piece = orderItem.Piece,
                    tedadBackup = 0
                });
            }
            _clsOrders.lstOrdersItem = _clsOrdersItems;

            _TasksClient.ResetConstractor("SEC00001", "", FiscalYearID);
            _clsOrders.iDUserr = UserID;

            List<ServiceReference1.ViewDashboardMessage> _ViewDashboardMessages;
            ServiceReference1.clsOrderOut _clsOrderOut = _TasksClient.SaveSaleAssistantFactor(out _ViewDashboardMessages, _clsOrders, FiscalYearID, IMEI);
            List<ViewMessage> msg = new List<ViewMessage>();
            foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in _ViewDashboardMessages)
            {
                msg.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
            }
            _ViewResult = new ViewResult { Result = _clsOrderOut.Saved, ListMessage = msg, Number = _clsOrderOut.Order_No };
        }
        catch (Exception ex)
        {
            _ViewResult.Result = false;
            _ViewResult.ListMessage.Add(new ViewMessage
            {
                ExpMessage = ex.Message,
                Message = "خطا در ذخیره اطلاعات سفارش سرویس نرم افزار نمونه"
            });
        }
        return _ViewResult;
    }

    /// <summary>
    /// Runs SyncMarketerFactor with an empty array of tracking pairs.
    /// </summary>
    [WebMethod]
    public ViewResult SyncMarketerFactorTest(string FiscalYearID, string MarketerCode, int PageSize, int PageIndex)
    {
        return SyncMarketerFactor(FiscalYearID, MarketerCode, PageSize, PageIndex, new List<ClassParameterTrack>().ToArray());
    }
    /// <summary>
    /// Reads a page of the marketer's factor items through GetFactorItemsForVisitorAssistant. It
    /// passes each caller pair as a Code parsed from text as decimal with its TrackingNumber, and
    /// requests a Count over "*" named TotalRecord. Unlike the report helpers, it loads the reply
    /// stream whenever it is non-empty. Result is true whenever no exception occurred, and a null
    /// total becomes "0".
    /// </summary>
    [WebMethod]
    public ViewResult SyncMarketerFactor(string FiscalYearID, string MarketerCode, int PageSize, int PageIndex, ClassParameterTrack[] ParameterTracks)
    {
        ViewResult _ViewResult = new ViewResult();
        try
        {
            ServiceReference1.TasksClient _TasksClient = new ServiceReference1.TasksClient();
            List<ServiceReference1.WCFserviceclsCodeTraking> _ParameterTracks = new List<ServiceReference1.WCFserviceclsCodeTraking>();
            // The if guards only the foreach under it, so a null array leaves the tracking list
            // empty.
            if (ParameterTracks != null)
            foreach (ClassParameterTrack item in ParameterTracks)
	        {
                _ParameterTracks.Add(new ServiceReference1.WCFserviceclsCodeTraking
                {
                    Code= decimal.Parse(item.Code),
                    TrakingNO=item.TrackingNumber
                });
	        }

            List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation> { new ServiceReference1.clsColumnTotalOperation
                {
                    _ColumnName = "*",
                    _AsName = "TotalRecord",
                    _Format = ServiceReference1.ColumnFormat.Int,
                    _ColumnTotalOperation = ServiceReference1.EnColumnTotalOperation.Count
                }
            };
            
            _TasksClient.ResetConstractor("SEC00001", "", FiscalYearID);

            List<ServiceReference1.ViewDashboardMessage> _ViewDashboardMessages;
            MemoryStream msResult;
            // There is no Faulted check and no success flag here. The reply stream's length alone
            // decides below whether rows are read.
            _TasksClient.GetFactorItemsForVisitorAssistant(out msResult, out _ViewDashboardMessages, long.Parse(MarketerCode), _ParameterTracks, FiscalYearID, PageSize, PageIndex, ref _ArrColumnTotalOperation);
            
            msResult.Seek(0, SeekOrigin.Begin);
            DataTable dtResult = new DataTable("DataTableResult");
            msResult.Position = 0;
            // An empty stream leaves the table with no columns or rows instead of being passed to
            // ReadXml.
            if (msResult.Length > 0)
            {
                dtResult.ReadXml(msResult);
                dtResult.AcceptChanges();
            }
            List<ViewMessage> _ListMessage = new List<ViewMessage>();
            foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in _ViewDashboardMessages)
            {
                _ListMessage.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
            }
            List<ResultColumnSum> _ListResultColumnSum = new List<ResultColumnSum>();
            if (_ArrColumnTotalOperation != null)
            {
                foreach (ServiceReference1.clsColumnTotalOperation _clsColumnTotalOperation in _ArrColumnTotalOperation)
                {
                    _ListResultColumnSum.Add(new ResultColumnSum { ColumnName = _clsColumnTotalOperation._AsName, Value = _clsColumnTotalOperation._Value == null ? "0" : _clsColumnTotalOperation._Value });
                }
            }
            _ViewResult = new ViewResult { Result = true, ListMessage = _ListMessage, Data = dtResult, DataSum = _ListResultColumnSum };
        }
        catch (Exception ex)
        {
            _ViewResult.ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در ذخیره اطلاعات سفارش سرویس نرم افزار نمونه" });
        }
        return _ViewResult;
    }

    [WebMethod]
    public ViewResult SyncMarketerVoucherTest(string FiscalYear, string MarketerCode, int PageSize, int PageIndex)
    {
        return SyncMarketerVoucher(FiscalYear, MarketerCode, PageSize, PageIndex, new List<ClassParameterTrack>().ToArray());
    }
    /// <summary>
    /// Voucher counterpart of SyncMarketerFactor through GetVisitorReportSanad. It uses the same
    /// tracking pairs, TotalRecord count, non-empty-stream rule and "0" default for a null total.
    /// </summary>
    [WebMethod]
    public ViewResult SyncMarketerVoucher(string FiscalYear, string MarketerCode, int PageSize, int PageIndex, ClassParameterTrack[] ParameterTracks)
    {
        ViewResult objViewResult = new ViewResult();
        try
        {
            ServiceReference1.TasksClient _objTasksClient = new ServiceReference1.TasksClient();
            List<ServiceReference1.WCFserviceclsCodeTraking> _ParameterTracks = new List<ServiceReference1.WCFserviceclsCodeTraking>();
            if(ParameterTracks!=null)
            foreach (ClassParameterTrack item in ParameterTracks)
            {
                _ParameterTracks.Add(new ServiceReference1.WCFserviceclsCodeTraking
                {
                    Code = decimal.Parse(item.Code),
                    TrakingNO = item.TrackingNumber
                });
            }


            _objTasksClient.ResetConstractor("SEC00001", "", FiscalYear);
            List<ServiceReference1.ViewDashboardMessage> _ViewDashboardMessages;
            MemoryStream msResult;

            List<ServiceReference1.clsColumnTotalOperation> _ArrColumnTotalOperation = new List<ServiceReference1.clsColumnTotalOperation> { new ServiceReference1.clsColumnTotalOperation
                {
                    _ColumnName = "*",
                    _AsName = "TotalRecord",
                    _Format = ServiceReference1.ColumnFormat.Int,
                    _ColumnTotalOperation = ServiceReference1.EnColumnTotalOperation.Count
                }
            };
            // MarketerCode must parse as a long here. A failure is caught and reported with the
            // fixed save message.
            _objTasksClient.GetVisitorReportSanad(out msResult, out _ViewDashboardMessages, long.Parse(MarketerCode), _ParameterTracks, FiscalYear, PageSize, PageIndex, ref _ArrColumnTotalOperation);
            msResult.Seek(0, SeekOrigin.Begin);
            DataTable dtResult = new DataTable("DataTableResult");
            msResult.Position = 0;
            if (msResult.Length > 0)
            {
                dtResult.ReadXml(msResult);
                dtResult.AcceptChanges();
            }
            List<ViewMessage> _ListMessage = new List<ViewMessage>();
            foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in _ViewDashboardMessages)
            {
                _ListMessage.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
            }
            List<ResultColumnSum> _ListResultColumnSum = new List<ResultColumnSum>();
            if (_ArrColumnTotalOperation != null)
            {
                foreach (ServiceReference1.clsColumnTotalOperation _clsColumnTotalOperation in _ArrColumnTotalOperation)
                {
                    _ListResultColumnSum.Add(new ResultColumnSum { ColumnName = _clsColumnTotalOperation._AsName, Value = _clsColumnTotalOperation._Value == null ? "0" : _clsColumnTotalOperation._Value });
                }
            }
            objViewResult = new ViewResult { Result = true, ListMessage = _ListMessage, Data = dtResult, DataSum = _ListResultColumnSum };
        }
        catch (Exception ex)
        {
            objViewResult.ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در ذخیره اطلاعات سفارش سرویس نرم افزار نمونه" });
        }
        return objViewResult;
    }
    /// <summary>
    /// Saves one marketer payment through SaveVisitorFactor with PayType always 1 and the parsed
    /// MarketerCode. After the service's messages it appends one message per sent field, with the
    /// field name in ExpMessage and the value sent in Message. These are added only when pay is not
    /// null.
    /// </summary>
    [WebMethod]
    public ViewResult SendPayMarketerFennotro(string FiscalYearID, string MarketerCode, ClassPay pay)
    {
        ViewResult _ViewResult = new ViewResult();
        try
        {
            ServiceReference1.TasksClient _TasksClient = new ServiceReference1.TasksClient();

            ServiceReference1.clsOrders _clsOrders = new ServiceReference1.clsOrders();
            _clsOrders.lstOrdersItem = new List<ServiceReference1.clsOrdersItem>();
            _clsOrders._ListCheque = new List<ServiceReference1.clsViewCheque>();
            _clsOrders._ListPay = new List<ServiceReference1.clsViewPay>();
            if (pay != null)
            {
                _clsOrders._ListPay.Add(new ServiceReference1.clsViewPay
                {
                    PayID = pay.PayID,
                    CustomerCode = long.Parse(pay.CustomerCode),
                    MarketerCode = long.Parse(MarketerCode),
                    DateReg = pay.DateReg,
                    PayType = 1,
                    Price = (decimal)pay.Price,
                    Description = pay.Description
                });
            }

            _TasksClient.ResetConstractor("SEC00001", "", FiscalYearID);

            List<ServiceReference1.ViewDashboardMessage> _ViewDashboardMessages;
            ServiceReference1.clsOrderOut _clsOrderOut = _TasksClient.SaveVisitorFactor(out _ViewDashboardMessages, _clsOrders, FiscalYearID);
            List<ViewMessage> msg = new List<ViewMessage>();
            foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in _ViewDashboardMessages)
            {
                msg.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
            }
            if (pay != null)
            {
                msg.Add(new ViewMessage { ExpMessage = "PayID", Message = pay.PayID.ToString() });
                msg.Add(new ViewMessage { ExpMessage = "CustomerCode", Message = pay.CustomerCode });
                msg.Add(new ViewMessage { ExpMessage = "MarketerCode", Message = MarketerCode });
                msg.Add(new ViewMessage { ExpMessage = "DateReg", Message = pay.DateReg });
                msg.Add(new ViewMessage { ExpMessage = "Price", Message = pay.Price.ToString() });
                msg.Add(new ViewMessage { ExpMessage = "Description", Message = pay.Description });
            }

            _ViewResult = new ViewResult { Result = _clsOrderOut.Saved, ListMessage = msg, Number = _clsOrderOut.Order_No };
        }
        catch (Exception ex)
        {
            _ViewResult.ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در ذخیره اطلاعات سفارش سرویس نرم افزار نمونه" });
        }
        return _ViewResult;
    }
    /// <summary>
    /// Cheque counterpart of SendPayMarketerFennotro, with ChequeType always 1 and the same
    /// ChequeNumber rule. It returns HasManualPrint and FishNo but appends no field messages.
    /// </summary>
    [WebMethod]
    public ViewResult SendChequeMarketerFennotro(string FiscalYearID, string MarketerCode, ClassCheque cheque)
    {
        ViewResult _ViewResult = new ViewResult();
        try
        {
            ServiceReference1.TasksClient _TasksClient = new ServiceReference1.TasksClient();

            ServiceReference1.clsOrders _clsOrders = new ServiceReference1.clsOrders();
            _clsOrders.lstOrdersItem = new List<ServiceReference1.clsOrdersItem>();
            _clsOrders._ListCheque = new List<ServiceReference1.clsViewCheque>();
            _clsOrders._ListPay = new List<ServiceReference1.clsViewPay>();
            if (cheque != null)
            {
                _clsOrders._ListCheque.Add(new ServiceReference1.clsViewCheque
                {
                    ChequeID = cheque.ChequeID,
                    CustomerCode = long.Parse(cheque.CustomerCode),
                    MarketerCode = long.Parse(MarketerCode),
                    DateReg = cheque.DateReg,
                    ChequeDate = cheque.ChequeDate,
                    ChequeNumber = cheque.ChequeNumber.Length == 0 ? 0 : decimal.Parse(cheque.ChequeNumber),
                    AccountNo = cheque.AccountNo,
                    Bank = cheque.Bank,
                    ChequeType = 1,
                    Price = (decimal)cheque.Price,
                    Description = cheque.Description
                });
            }
            
            _TasksClient.ResetConstractor("SEC00001", "", FiscalYearID);

            List<ServiceReference1.ViewDashboardMessage> _ViewDashboardMessages;
            ServiceReference1.clsOrderOut _clsOrderOut = _TasksClient.SaveVisitorFactor(out _ViewDashboardMessages, _clsOrders, FiscalYearID);
            List<ViewMessage> msg = new List<ViewMessage>();
            foreach (ServiceReference1.ViewDashboardMessage _ViewDashboardMessage in _ViewDashboardMessages)
            {
                msg.Add(new ViewMessage { ExpMessage = _ViewDashboardMessage.ExpMessagek__BackingField, Message = _ViewDashboardMessage.Messagek__BackingField });
            }
            _ViewResult = new ViewResult { Result = _clsOrderOut.Saved, HasManualPrint = _clsOrderOut.HasManualPrint, FishNo = _clsOrderOut.Fish_No, ListMessage = msg, Number = _clsOrderOut.Order_No };
        }
        catch (Exception ex)
        {
            _ViewResult.ListMessage.Add(new ViewMessage { ExpMessage = ex.Message, Message = "خطا در ذخیره اطلاعات سفارش سرویس نرم افزار نمونه" });
        }
        return _ViewResult;
    }

    #endregion

    /// <summary>
    /// Runs a report directly on the branch's SQL Server. FiscalYear and every column name must
    /// pass IsSafeSqlName, because they are placed into the SQL text; filter values become numbered
    /// SqlParameters instead. The stored report query is wrapped as a subquery, the WHERE and ORDER
    /// BY are placed around it, and the result is cut to one page. The paging form depends on the
    /// server version recorded for the connection.
    /// </summary>
    private ViewResult GetResultSqlConnection(localhost.SyncReport _SyncReport, Guid CustomerBranchID, string FiscalYear, string Year, string ReportCode, int PageSize, int PageIndex, ClassSearchField[] SearchFields, ClassOrderby[] Orderbys)
    {
        localhost.SyncCustomerBranch _SyncCustomerBranch = GetSyncCustomerBranch(CustomerBranchID);
        List<SqlParameter> _Parameters = new List<SqlParameter>();
        // A null or empty FiscalYear skips the check. Replace then removes @FiscalYear from the
        // stored query rather than inserting a value.
        if (!string.IsNullOrEmpty(FiscalYear) && !IsSafeSqlName(FiscalYear))
            return InvalidSqlNameResult(FiscalYear);

        List<string> _ListWhere = new List<string>();
        if (SearchFields != null)
        {
            foreach (ClassSearchField searchField in SearchFields)
            {
                if (!IsSafeSqlName(searchField.ColumnName))
                    return InvalidSqlNameResult(searchField.ColumnName);
                // Several values for one field form an OR group, and fields are joined with AND.
                // For example, a Code field with operation 2 and values 5 and 7, then a Name field
                // with operation 0 and value ab, give (Code = @SearchValue0 OR Code =
                // @SearchValue1) AND (Name LIKE @SearchValue2), with the third parameter holding
                // %ab%.
                if (searchField.ColumnValues.Count() > 1)
                {
                    List<string> _ListOr = new List<string>();
                    foreach (object _value in searchField.ColumnValues)
                    {
                        _ListOr.Add(GetEnOperatorSQL(searchField.ColumnName, searchField.Operation, _value.ToString(), _Parameters));
                    }
                    _ListWhere.Add("(" + string.Join(" OR ", _ListOr.ToArray()) + ")");
                }
                else
                {
                    // With a single value this takes First(). A field whose ColumnValues is empty
                    // throws here.
                    _ListWhere.Add("(" + GetEnOperatorSQL(searchField.ColumnName, searchField.Operation, searchField.ColumnValues.First().ToString(), _Parameters) + ")");
                }
            }
        }
        string _Where = _ListWhere.Count == 0 ? "" : string.Join(" AND ", _ListWhere.ToArray());

        List<string> _ListOrderby = new List<string>();
        if (Orderbys != null)
        {
            foreach (ClassOrderby _ClassOrderby in Orderbys)
            {
                if (!IsSafeSqlName(_ClassOrderby.ColumnName))
                    return InvalidSqlNameResult(_ClassOrderby.ColumnName);
                // Only a direction equal to DESC, in any letter case, sorts descending; anything
                // else, including null, sorts ascending. Each column name must pass IsSafeSqlName
                // first.
                _ListOrderby.Add(string.Format("{0} {1}", _ClassOrderby.ColumnName, string.Equals(_ClassOrderby.OrderDirection, "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC"));
            }
        }
        // Without caller sort columns, the report's stored OrderBy text is used as it is.
        string _Orderby = _ListOrderby.Count == 0 ? _SyncReport.OrderBy : string.Join(",", _ListOrderby.ToArray());

        // @FiscalYear is a text substitution into the stored query, which is why FiscalYear had to
        // pass the name check. @Year stays a real parameter and is sent as an empty string when
        // Year is null.
        string _Query = _SyncReport.Query.Replace("@FiscalYear", FiscalYear);
        _Parameters.Add(new SqlParameter("@Year", (object)Year ?? ""));

        string _PagedQuery = "";
        // The recorded ServerVersion must equal this exact text to get TOP-based paging; any other
        // value uses ROW_NUMBER.
        if (_SyncCustomerBranch.Connection.ServerVersion == "SQL Server 2000")
        {
            string _OrderbyAsc = _Orderby;
            // Builds the reverse order by swapping every ASC or DESC that follows whitespace:
            // "Name DESC, Code ASC" becomes "Name ASC, Code DESC". A column listed without a
            // direction has no word to swap.
            string _OrderbyDesc = Regex.Replace(_Orderby, @"(?<=\s)(ASC|DESC)\b", m => m.Value.ToUpper() == "ASC" ? "DESC" : "ASC", RegexOptions.IgnoreCase);
            // Nested TOP paging with PageIndex counted from 1. For PageIndex 3 and PageSize 10,
            // the inner query takes the first 30 filtered rows in normal order. The middle query
            // takes the top 10 of those in reverse order, rows 30 down to 21. The outer query
            // returns them in normal order as rows 21 to 30.
            _PagedQuery = "SELECT * FROM  (SELECT TOP " + PageSize + " * FROM   (SELECT TOP " + (PageIndex * PageSize) + " * FROM (" + _Query + ") AS TBLInner " + (_Where.Length > 0 ? " WHERE " + _Where : "") + " ORDER BY " + _OrderbyAsc + ") AS T1  ORDER BY " + _OrderbyDesc + ") AS T2  ORDER BY " + _OrderbyAsc;
        }
        else
        {
            // ROW_NUMBER paging. It filters first, then numbers rows by the sort text, or by a
            // constant RecordNumber column of 0 when the sort text is empty. It keeps numbers
            // (PageIndex - 1) * PageSize + 1 through PageIndex * PageSize, so PageIndex 3 with
            // PageSize 10 gives rows 21 to 30.
            _PagedQuery = "WITH mytable AS  (  SELECT *,  ROW_NUMBER() OVER (order by " + (_Orderby.Length == 0 ? "RecordNumber" : _Orderby) + ") AS 'RowNumber'  FROM (SELECT 0 as RecordNumber,* FROM  (SELECT * FROM (" + _Query + ") AS InTemp" + (_Where.Length > 0 ? " WHERE " + _Where : "") + ")as view_temp) t  )  SELECT *  FROM myTable  WHERE RowNumber BETWEEN " + ((PageIndex - 1) * PageSize + 1) + " AND " + (PageIndex * PageSize) + " order by RowNumber";
        }
        // Runs the paged text with all collected parameters on the connection record of the
        // branch.
        return ResultQuery(_SyncCustomerBranch.Connection, _PagedQuery, _Parameters);
    }

    /// <summary>
    /// Accepts names made only of word characters, dots and square brackets, such as Code or
    /// dbo.[Orders]. A space, comma, quote, dash, an empty string or null all fail. In .NET the \w
    /// class also matches letters and digits of other scripts.
    /// </summary>
    private bool IsSafeSqlName(string name)
    {
        return name != null && Regex.IsMatch(name, @"^[\w\.\[\]]+$");
    }

    /// <summary>
    /// Failure reply for a rejected name, with the offending text in ExpMessage.
    /// GetResultSqlConnection returns it before any SQL is built or run.
    /// </summary>
    private ViewResult InvalidSqlNameResult(string name)
    {
        return new ViewResult { Result = false, Data = null, ListMessage = new List<ViewMessage> { new ViewMessage { Message = "نام نامعتبر در گزارش", ExpMessage = name } } };
    }

    /// <summary>
    /// Failure reply when the branch or report ID is not in the data map, with the ID in
    /// ExpMessage. Data keeps its default.
    /// </summary>
    private ViewResult ReportNotFoundResult(Guid ReportID)
    {
        return new ViewResult { Result = false, ListMessage = new List<ViewMessage> { new ViewMessage { Message = "گزارش در نقشه داده یافت نشد", ExpMessage = ReportID.ToString() } } };
    }

    /// <summary>
    /// Builds a connection string from the data-map record. It uses Windows integrated security by
    /// default, or a SQL login with the stored user name and password when PersistSecurity is set.
    /// SqlDataAdapter.Fill opens and closes the connection itself. Any failure, from a bad
    /// connection string to a SQL error, becomes Result false with Data null and the exception
    /// text.
    /// </summary>
    private ViewResult ResultQuery(localhost.DBConnection connection, string query, List<SqlParameter> parameters)
    {
        ViewResult _ViewResult = new ViewResult();
        try
        {
            DataTable dtResult = new DataTable("Result");
            string _ConnectionString = string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True", connection.IP, connection.DatabaseName);
            if (connection.PersistSecurity)
                _ConnectionString = string.Format("Data Source={0};Initial Catalog={1};Persist Security Info=True;User ID={2};Password={3}", connection.IP, connection.DatabaseName, connection.UserName, connection.Password);
            SqlConnection _SqlConnection = new SqlConnection(_ConnectionString);
            SqlDataAdapter _SqlDataAdapter = new SqlDataAdapter(query, _SqlConnection);
            // A SqlParameter can belong to only one parameter collection. The list is built fresh
            // for each request in GetResultSqlConnection, so attaching it here is its only use.
            _SqlDataAdapter.SelectCommand.Parameters.AddRange(parameters.ToArray());
            _SqlDataAdapter.Fill(dtResult);
            _ViewResult.Data = dtResult;
            _ViewResult.Result = true;
        }
        catch (Exception ex)
        {
            _ViewResult.Data = null;
            _ViewResult.Result = false;
            _ViewResult.ListMessage.Add(new ViewMessage { Message = "خطا در ارتباط با پایگاه داده", ExpMessage = ex.Message });
        }
        return _ViewResult;
    }

    /// <summary>
    /// Returns the first branch with a matching ID, or null. It reads _ServerValidate, so
    /// CheckDataMapLoaded must have succeeded first.
    /// </summary>
    private localhost.SyncCustomerBranch GetSyncCustomerBranch(Guid CustomerBranchID)
    {
        return _ServerValidate.Customer.ListCustomerBranch.FirstOrDefault(T => T.CustomerBranchID == CustomerBranchID);
    }

    /// <summary>
    /// Searches every report group of the branch for the report ID. The break leaves only the inner
    /// loop, so the scan continues through later groups, and a match there replaces an earlier one.
    /// The result is null when the branch is unknown or no group holds the ID.
    /// </summary>
    private localhost.SyncReport GetSyncRport(Guid CustomerBranchID, Guid ReportID)
    {
        localhost.SyncReport _SyncReport = null;
        localhost.SyncCustomerBranch _SyncCustomerBranch = GetSyncCustomerBranch(CustomerBranchID);
        if (_SyncCustomerBranch != null)
        {
            foreach (localhost.SyncReportGroup _SyncReportGroup in _SyncCustomerBranch.ListReportGroup)
            {
                foreach (localhost.SyncReport _Report in _SyncReportGroup.ListReport)
                {
                    if (_Report.ReportID.Equals(ReportID))
                    {
                        _SyncReport = _Report;
                        break;
                    }
                }
            }
        }
        return _SyncReport;
    }

    /// <summary>
    /// Converts a list to a DataTable. For value types and strings it makes one Value column with
    /// one row per item. For other types it makes one column per public property, using the
    /// underlying type of nullable properties, so an int? property gives an int column. Null
    /// property values and getters that throw are stored as DBNull.
    /// </summary>
    public static DataTable ListToDataTable<T>(IList<T> data)
    {
        DataTable _DataTable = new DataTable();
        if (typeof(T).IsValueType || typeof(T).Equals(typeof(string)))
        {
            DataColumn _DataColumn = new DataColumn("Value");
            _DataTable.Columns.Add(_DataColumn);
            foreach (T item in data)
            {
                DataRow _DataRow = _DataTable.NewRow();
                _DataRow[0] = item;
                _DataTable.Rows.Add(_DataRow);
            }
        }
        else
        {
            PropertyDescriptorCollection _Properties = TypeDescriptor.GetProperties(typeof(T));
            foreach (PropertyDescriptor _Property in _Properties)
            {
                _DataTable.Columns.Add(_Property.Name, Nullable.GetUnderlyingType(_Property.PropertyType) ?? _Property.PropertyType);
            }
            foreach (T item in data)
            {
                DataRow _DataRow = _DataTable.NewRow();
                foreach (PropertyDescriptor _Property in _Properties)
                {
                    try
                    {
                        _DataRow[_Property.Name] = _Property.GetValue(item) ?? DBNull.Value;
                    }
                    catch (Exception)
                    {
                        _DataRow[_Property.Name] = DBNull.Value;
                    }
                }
                _DataTable.Rows.Add(_DataRow);
            }
        }
        return _DataTable;
    }

    /// <summary>
    /// Codes 1 to 7 are cast straight to EnTypeReval. 0, 8 or a negative code give
    /// default(EnTypeReval), the enum's zero value.
    /// </summary>
    private ServiceReference1.EnTypeReval GetTypePrice(int typePrice)
    {
        ServiceReference1.EnTypeReval _TypeReval = default(ServiceReference1.EnTypeReval);
        if (typePrice >= 1 && typePrice <= 7)
            _TypeReval = (ServiceReference1.EnTypeReval)typePrice;
        return _TypeReval;
    }

    /// <summary>
    /// Maps client data-type codes: 1 DateTime, 2 String, 3 Bit, 5 Int. Any other code, such as 0
    /// or 4, also gives Int.
    /// </summary>
    private ServiceReference1.EnColumnDataType GetEnColumnDataType(int ColumnDataType)
    {
        ServiceReference1.EnColumnDataType _ColumnDataType = ServiceReference1.EnColumnDataType.Int;
        switch (ColumnDataType)
        {
            case 5:
                _ColumnDataType = ServiceReference1.EnColumnDataType.Int;
                break;
            case 1:
                _ColumnDataType = ServiceReference1.EnColumnDataType.DateTime;
                break;
            case 2:
                _ColumnDataType = ServiceReference1.EnColumnDataType.String;
                break;
            case 3:
                _ColumnDataType = ServiceReference1.EnColumnDataType.Bit;
                break;
        }
        return _ColumnDataType;
    }

    /// <summary>
    /// Client operator codes 0 to 9 are sent as the enum value one higher, so code 2 is cast from
    /// 3. Codes outside 0 to 9 give Like. GetEnOperatorSQL reads the same client codes without the
    /// shift, where code 2 means equals and code 0 means LIKE.
    /// </summary>
    private ServiceReference1.EnOperator GetEnOperator(int Operator)
    {
        ServiceReference1.EnOperator _Operator = ServiceReference1.EnOperator.Like;
        if (Operator >= 0 && Operator <= 9)
            _Operator = (ServiceReference1.EnOperator)(Operator + 1);
        return _Operator;
    }

    private string GetEnOperatorSQL(string columnName, int Operator, string value, List<SqlParameter> parameters)
    {
        string _ParameterName = "@SearchValue" + parameters.Count;
        object _Value = value;
        string _Condition = columnName + " = " + _ParameterName;
        switch (Operator)
        {
            case 0:
                _Condition = columnName + " LIKE " + _ParameterName;
                _Value = "%" + value + "%";
                break;
            case 1:
                _Condition = columnName + " NOT LIKE " + _ParameterName;
                _Value = "%" + value + "%";
                break;
            case 2:
                _Condition = columnName + " = " + _ParameterName;
                break;
            case 3:
                _Condition = columnName + " >= " + _ParameterName;
                break;
            case 4:
                _Condition = columnName + " <= " + _ParameterName;
                break;
            case 5:
                _Condition = columnName + " > " + _ParameterName;
                break;
            case 6:
                _Condition = columnName + " < " + _ParameterName;
                break;
            case 7:
                _Condition = columnName + " <> " + _ParameterName;
                break;
            // IS NULL and IS NOT NULL return early without adding a parameter, so the next
            // parameter reuses the number. With code 8 then code 2, the second condition gets
            // @SearchValue0.
            case 8:
                return columnName + " IS NULL";
            case 9:
                return columnName + " IS NOT NULL";
        }
        // A null value is sent as an empty string. Values always travel as strings, so SQL Server
        // converts them when comparing.
        parameters.Add(new SqlParameter(_ParameterName, _Value ?? ""));
        return _Condition;
    }

    /// <summary>
    /// Maps client total codes: 1 Sum, 2 Average, 3 Count; anything else gives Sum.
    /// </summary>
    private ServiceReference1.EnColumnTotalOperation GetEnColumnTotalOperation(int Operation)
    {
        ServiceReference1.EnColumnTotalOperation _ColumnTotalOperation = ServiceReference1.EnColumnTotalOperation.Sum;
        switch (Operation)
        {
            case 1:
                _ColumnTotalOperation = ServiceReference1.EnColumnTotalOperation.Sum;
                break;
            case 2:
                _ColumnTotalOperation = ServiceReference1.EnColumnTotalOperation.Average;
                break;
            case 3:
                _ColumnTotalOperation = ServiceReference1.EnColumnTotalOperation.Count;
                break;
        }
        return _ColumnTotalOperation;
    }

    /// <summary>
    /// Loads the data map when this service instance has none, or when the application-wide
    /// DataMapChanged flag is true, and clears the flag before decrypting. Because ||
    /// short-circuits, the flag is not read while _ServerValidate is null. Once it is read, it must
    /// hold text that bool.Parse accepts. The flag lives in shared Application state, while
    /// _ServerValidate belongs to this instance.
    /// </summary>
    private bool CheckDataMapLoaded()
    {
        if (_ServerValidate == null || bool.Parse(Application["DataMapChanged"].ToString()))
        {
            Application["DataMapChanged"] = false;
            // Decrypts the file at PathDataMap into a localhost.ServerValidate with a fixed
            // numeric argument. A null result makes the method return false, and GetReport* then
            // skips the report lookup.
            _ServerValidate = (localhost.ServerValidate)Encription.CreateDecriptFile(PathDataMap, typeof(localhost.ServerValidate), 123456);
        }
        return _ServerValidate != null;
    }

}
