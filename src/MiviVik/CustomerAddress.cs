/*
 * Hold an API answer listing customer addresses: a Status flag and Data records keyed by
 * AddressId, several of which may share one CPSCode.
 */
using System.Collections.Generic;

namespace MiviVik
{
    public class CustomerAddress
    {
        public string CPSCode { get; set; }
        public int AddressId { get; set; }
        public string Address { get; set; }
        public string CityName { get; set; }
    }

    public class CF_PMS_CustomerAddress_API_Data
    {
        public bool Status { get; set; }
        public List<CustomerAddress> Data { get; set; }
    }
}
