/*
 * Hold an API answer listing pending orders: a Status flag and Data records keyed by OrderId, each
 * naming its CPS code and customer.
 */
using System.Collections.Generic;

namespace MiviVik
{
    public class PendingOrder
    {
        public string OrderNo { get; set; }
        public int OrderId { get; set; }
        public string CPSCode { get; set; }
        public string CustomerName { get; set; }
    }

    public class CF_PMS_PendingOrder_API_Data
    {
        public bool Status { get; set; }
        public List<PendingOrder> Data { get; set; }
    }
}
