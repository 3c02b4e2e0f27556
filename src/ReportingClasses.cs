/*
 * Plain property bags with no behaviour of their own: a ViewResult carries a success flag,
 * messages, a DataTable, column totals and a few numbers, and the other types hold search filters,
 * sort orders, total operations, orders, order lines, pays, cheques, voucher lines, GPS points,
 * account details, visits and tracking codes as values that other code fills and reads.
 */
using System;
using System.Collections.Generic;
using System.Data;

public class ViewResult
{
    public bool Result { get; set; }
    /// <summary>
    /// Unlike Data and DataSum, which stay null until assigned, this list starts empty on a new
    /// ViewResult, so messages can be added without a null check.
    /// </summary>
    public List<ViewMessage> ListMessage { get; set; } = new List<ViewMessage>();
    public DataTable Data { get; set; }
    public List<ResultColumnSum> DataSum { get; set; }
    public long Number { get; set; }
    public bool HasManualPrint { get; set; }
    public long FishNo { get; set; }
}

public class ViewMessage
{
    public string Message { get; set; }
    public string ExpMessage { get; set; }
}

public class ResultColumnSum
{
    public string ColumnName { get; set; }
    /// <summary>
    /// The total is kept as text, so a reader must parse it back into a number before doing
    /// arithmetic or numeric comparison with it.
    /// </summary>
    public string Value { get; set; }
}

public class ClassSearchField
{
    public string ColumnName { get; set; }
    /// <summary>
    /// An array rather than a single value, so one field can carry several values; ColumnDataType
    /// and Operation are plain ints, so nothing here limits them to known codes.
    /// </summary>
    public object[] ColumnValues { get; set; }
    public int ColumnDataType { get; set; }
    public int Operation { get; set; }
    public string TextHeader { get; set; }
}

public class ClassOrderby
{
    public string ColumnName { get; set; }
    public string OrderDirection { get; set; }
}

public class ColumnTotalOperation
{
    public string ColumnName { get; set; }
    public string AsColumnName { get; set; }
    public int Operation { get; set; }
}

public class ClassOrder
{
    public Guid OrderID { get; set; }
    public Guid CustomerRecordID { get; set; }
    public string CustomerCode { get; set; }
    public string CustomerName { get; set; }
    /// <summary>
    /// Dates are plain strings: no format is parsed or checked here, and whatever text the caller
    /// sets is carried unchanged.
    /// </summary>
    public string OrderDate { get; set; }
    public double OrderDiscount { get; set; }
    public string Description { get; set; }
    public int OperationCode { get; set; }
    public string StoreCode { get; set; }
    /// <summary>
    /// An object[] leaves the element type open, so the compiler checks nothing about what the
    /// elements are; Serials on ClassOrderItem is the same.
    /// </summary>
    public object[] OrderImage { get; set; }
    public bool PrintManual { get; set; }
}

public class ClassOrderItem
{
    public string OrderItemID { get; set; }
    public string RelatedOrderItemID { get; set; }
    public int RecIndex { get; set; }
    public int Radif { get; set; }
    public string ItemCode { get; set; }
    public string Description { get; set; }
    public double Total { get; set; }
    public double TotalBox { get; set; }
    public double UnitPrice { get; set; }
    public int TypePrice { get; set; }
    public double Discount { get; set; }
    public double DiscountPercent { get; set; }
    public double Dues { get; set; }
    public double DuesPercent { get; set; }
    public double Tax { get; set; }
    public double TaxPercent { get; set; }
    public double Length { get; set; }
    public double Width { get; set; }
    public double Diagonal { get; set; }
    public double CoefficientDiagonal { get; set; }
    public double Area { get; set; }
    public double Piece { get; set; }
    public long ID_Level1 { get; set; }
    public long ID_Level2 { get; set; }
    public long ID_Level3 { get; set; }
    public object[] Serials { get; set; }
}

public class ClassPay
{
    public Guid PayID { get; set; }
    /// <summary>
    /// The order id is a string here but a Guid on ClassOrder, so linking a pay or cheque to its
    /// order needs a conversion whose text form both sides agree on.
    /// </summary>
    public string OrderID { get; set; }
    public string CustomerCode { get; set; }
    public string DateReg { get; set; }
    public byte PayType { get; set; }
    public double Price { get; set; }
    public string Description { get; set; }
}

public class ClassCheque
{
    public Guid ChequeID { get; set; }
    public string OrderID { get; set; }
    public string CustomerCode { get; set; }
    public string DateReg { get; set; }
    public string ChequeDate { get; set; }
    public string ChequeNumber { get; set; }
    public string AccountNo { get; set; }
    public string Bank { get; set; }
    public byte ChequeType { get; set; }
    public double Price { get; set; }
    public string Description { get; set; }
}

public class ClassVoucher
{
    public Guid RecordID { get; set; }
    public string Date { get; set; }
    public long VoucherNo { get; set; }
    public int VoucherIndex { get; set; }
    public string AccountCode { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// Debtor and Creditor are decimal, unlike the double amounts on the order, pay and cheque
    /// types, so converting between them can round.
    /// </summary>
    public decimal Debtor { get; set; }
    public decimal Creditor { get; set; }
}

public class ClassGPSPoint
{
    public double Latitude { get; set; }
    public double Longitude { get; set; }
    public string Provider { get; set; }
    public string TimePoint { get; set; }
    public double Accuracy { get; set; }
    public double Distance { get; set; }
}

public class ClassAccountDetail
{
    public Guid RecordID { get; set; }
    public string CustomerName { get; set; }
    public string Address { get; set; }
    public string Phone { get; set; }
    public string Mobile { get; set; }
}

public class clsViewVisitVisitor
{
    public string VisitDate { get; set; }
    public string VisitTime { get; set; }
    public long IDLevelAfloat { get; set; }
    public long CodeHesab { get; set; }
    public Guid Ssharh_RecordID { get; set; }
    public string Description { get; set; }
}

public class ClassParameterTrack
{
    public string Code { get; set; }
    public long TrackingNumber { get; set; }
}
