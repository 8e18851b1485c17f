/*
 * Hold an API answer listing reimbursement heads: a Status flag and a Data list of names keyed by
 * HeadId.
 */
using System.Collections.Generic;

namespace CeaseFireLibrary
{
    public class ReimbursentHead
    {
        public string HeadName { get; set; }
        public int HeadId { get; set; }
    }

    public class CF_EMS_ReimbursentHead_API_Data
    {
        public bool Status { get; set; }
        public List<ReimbursentHead> Data { get; set; }
    }
}
