/*
 * Hold an API answer listing vendors: a Status flag and Data records keyed by VendorId, each
 * naming its city.
 */
using System.Collections.Generic;

namespace MiviVik
{
    public class Vendor
    {
        public string VendorName { get; set; }
        public int VendorId { get; set; }
        public string CityName { get; set; }
    }

    public class CFVendorAPI_Data
    {
        public bool Status { get; set; }
        public List<Vendor> Data { get; set; }
    }
}
