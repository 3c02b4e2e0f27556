// Stand-in for the data contracts of the accounting software's WCF service (see README, "Stand-ins"):
// only the types and members that src/ReportingWebService.cs uses, under the names it uses.
using System;
using System.Collections.Generic;

namespace ServiceReference1
{
    public enum EnColumnDataType { Int, DateTime, String, Bit }

    // Numbered as the web service's GetEnOperator maps its operators 0..9 (GetEnOperatorSQL's order) to 1..10.
    public enum EnOperator { Like = 1, NotLike, Equally, MoreEqual, LessEqual, More, Less, NotEqual, IsNull, IsNotNull }

    public enum EnOrderDirection { ASC, DESC }

    public enum EnColumnTotalOperation { Sum = 1, Average, Count }

    public enum ColumnFormat { Int }

    // The web service only casts numbers to it.
    public enum EnSumData { }

    public enum EnTypeReval { Sale = 1 }

    public enum clsUTOrdersCostEnCostType { SendCost = 1 }

    public class ViewDashboardMessage
    {
        public string Messagek__BackingField;
        public string ExpMessagek__BackingField;
    }

    public class clsSearchField
    {
        public string _TableName;
        public string _ColumnName;
        public List<object> ColumnValuek__BackingField;
        public EnColumnDataType EColumnDataTypek__BackingField;
        public EnOperator EOperatork__BackingField;
        public string TextHeaderk__BackingField;
    }

    public class clsOrderby
    {
        public string _TableName;
        public string _ColumnName;
        public EnOrderDirection EOrderDirectionk__BackingField;
    }

    public class clsColumnTotalOperation
    {
        public string _ColumnName;
        public string _AsName;
        public ColumnFormat _Format;
        public EnColumnTotalOperation _ColumnTotalOperation;
        public string _Value;
    }

    public class WCFserviceclsCodeTraking
    {
        public decimal Code;
        public long TrakingNO;
    }

    public class clsOrders
    {
        public long order_No;
        public int factor_No;
        public bool isEdit;
        public Guid _RecordID;
        public long customerCode;
        public Guid customerRecordID;
        public string customerName;
        public long marketerCode;
        public long iDUserr;
        public int miz;
        public string orderDate;
        public string orderTime;
        public double orderDiscount;
        public string description;
        public decimal operationCode;
        public int? storeCode;
        public byte[] orderImage;
        public bool printManual;
        public List<clsOrdersItem> lstOrdersItem;
        public List<clsViewPay> _ListPay;
        public List<clsViewCheque> _ListCheque;
        public List<clsOrdersDoc> _ListOrdersDoc;
        public List<clsViewOrderCost> ListOrderCostk__BackingField;
        public clsViewOrderAddress ViewOrderAddressk__BackingField;
    }

    public class clsOrdersItem
    {
        public Guid recordID;
        public Guid? parent_recordID;
        public int recIndex;
        public int radif;
        public int itemCode;
        public string description;
        public string starsharh;
        public double total;
        public double packet;
        public double unitPrice;
        public EnTypeReval _ETypePrice;
        public double discount;
        public double discountPercent;
        public double dues;
        public double duesPercent;
        public double tax;
        public double taxPercent;
        public double length;
        public double width;
        public double diagonal;
        public double coefficientDiagonal;
        public double area;
        public double piece;
        public double mojoudiKala;
        public byte typeApproved;
        public double tedadBackup;
        public long ID_Level1;
        public long ID_Level2;
        public long ID_Level3;
        public List<clsSerial> lstSerial;
    }

    public class clsSerial
    {
        public Guid RecordID;
        public string Serial;
    }

    public class clsViewPay
    {
        public Guid PayID;
        public Guid OrderID;
        public long CustomerCode;
        public long MarketerCode;
        public long CodeNaghd;
        public string DateReg;
        public byte PayType;
        public decimal Price;
        public decimal Mablag;
        public string Description;
    }

    public class clsViewCheque
    {
        public Guid ChequeID;
        public Guid OrderID;
        public long CustomerCode;
        public long MarketerCode;
        public string DateReg;
        public string ChequeDate;
        public decimal ChequeNumber;
        public string AccountNo;
        public string Bank;
        public byte ChequeType;
        public decimal Price;
        public string Description;
    }

    public class clsViewOrderCost
    {
        public Guid RecordIDk__BackingField;
        public clsUTOrdersCostEnCostType CostTypek__BackingField;
        public decimal Costk__BackingField;
        public string CostTitlek__BackingField;
    }

    public class clsOrdersDoc
    {
        public string _date;
        public long _docNo;
        public List<clsOrdersDocItem> _ListOrdersDocItem;
    }

    public class clsOrdersDocItem
    {
        public int _radif;
        public Guid _RecordID;
        public string _sharh;
        public string _code;
        public decimal _bedeh;
        public decimal _bestan;
    }

    public class clsViewOrderAddress
    {
        public Guid AddressIDk__BackingField;
        public Guid OrderIDk__BackingField;
        public string Addressk__BackingField;
        public int CityIDk__BackingField;
        public string CodeCityk__BackingField;
        public string DeliveryMessagek__BackingField;
        public string DeliveryTimek__BackingField;
        public string FullNamek__BackingField;
        public string Locationk__BackingField;
        public string Mobilek__BackingField;
        public string Phonek__BackingField;
        public string PostalCodek__BackingField;
        public int StateIDk__BackingField;
        public int ZoneIDk__BackingField;
        public string ZoneNamek__BackingField;
    }

    public class clsOrderOut
    {
        public bool Saved;
        public long Order_No;
        public bool HasManualPrint;
        public long Fish_No;
    }

    public class clsViewMarketerPoint
    {
        public long _MarketerCode;
        public double _Lat;
        public double _Lan;
        public string _Provider;
        public DateTime _TimePint;
        public double _Accuracy;
        public double _Distance;
    }

    public class clsViewAccountDetail
    {
        public Guid _RecordID;
        public string _onvan;
        public string _codeMeli;
        public string _Email;
        public string webSitek__BackingField;
        public string _Postcode;
        public string _Address;
        public double Latk__BackingField;
        public double Lank__BackingField;
        public string _CityCode;
        public string _Phone;
        public string _Mobile;
        public long ID_Level1k__BackingField;
        public string Bairn1BirthDatek__BackingField;
        public string Bairn2BirthDatek__BackingField;
        public string Bairn3BirthDatek__BackingField;
        public string Bairn4BirthDatek__BackingField;
        public string Bairn5BirthDatek__BackingField;
        public string Bairn6BirthDatek__BackingField;
        public string BirthDatek__BackingField;
        public string SpouseBirthDatek__BackingField;
        public string MarriageDatek__BackingField;
    }

    public class clsViewSaveVisitVisitor
    {
        public string VisitDatek__BackingField;
        public string VisitTimek__BackingField;
        public long IDLevelAfloatk__BackingField;
        public long CodeHesabk__BackingField;
        public Guid Ssharh_RecordIDk__BackingField;
        public string Descriptionk__BackingField;
    }
}
