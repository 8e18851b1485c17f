/*
 * Hold an API answer with per-employee reimbursement amounts: a Status flag and a Data list, each
 * record saved by its Id with a HeadId.
 */
using System.Collections.Generic;

namespace CeaseFireLibrary
{
    public class EmployeeWiseReimbursentHead
    {
        public string EmployeeCode { get; set; }
        public int Id { get; set; }
        public int HeadId { get; set; }
        public decimal Amount { get; set; }
    }

    public class CF_EMS_EmployeeWiseReimbursentHead_API_Data
    {
        public bool Status { get; set; }
        public List<EmployeeWiseReimbursentHead> Data { get; set; }
    }
}
