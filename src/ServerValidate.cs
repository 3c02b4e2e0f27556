/*
 * Property-only types that nest into one tree: a ServerValidate holds a SyncCustomer, which lists
 * branches, and each branch carries a DBConnection and report groups that list SyncReport entries
 * with a query text and an ordering.
 */
using System;
using System.Collections.Generic;

namespace localhost
{
    public class ServerValidate
    {
        public SyncCustomer Customer { get; set; }
    }

    public class SyncCustomer
    {
        /// <summary>
        /// No list or reference here has an initialiser, so each one is null on a new instance
        /// until a caller or a deserialiser assigns it.
        /// </summary>
        public List<SyncCustomerBranch> ListCustomerBranch { get; set; }
    }

    public class SyncCustomerBranch
    {
        public Guid CustomerBranchID { get; set; }
        public DBConnection Connection { get; set; }
        public List<SyncReportGroup> ListReportGroup { get; set; }
    }

    public class SyncReportGroup
    {
        public List<SyncReport> ListReport { get; set; }
    }

    public class SyncReport
    {
        public Guid ReportID { get; set; }
        public string ReportCode { get; set; }
        public int TypeConnect { get; set; }
        public string Query { get; set; }
        public string OrderBy { get; set; }
    }

    public class DBConnection
    {
        public string IP { get; set; }
        public string DatabaseName { get; set; }
        public bool PersistSecurity { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string ServerVersion { get; set; }
    }
}
