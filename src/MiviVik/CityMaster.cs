/*
 * Hold an API answer listing cities: a Status flag and Data records, each city tied to a state by
 * StateId.
 */
using System.Collections.Generic;

namespace MiviVik
{
    public class CityMaster
    {
        public string CityName { get; set; }
        public int CityId { get; set; }
        public int StateId { get; set; }
    }

    public class CFCityMasterAPI_Data
    {
        public bool Status { get; set; }
        public List<CityMaster> Data { get; set; }
    }
}
