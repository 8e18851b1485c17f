/*
 * Hold an API answer listing states: a Status flag and Data records keyed by StateId.
 */
using System.Collections.Generic;

namespace MiviVik
{
    public class StateMaster
    {
        public string StateName { get; set; }
        public int StateId { get; set; }
    }

    public class CFStateMasterAPI_Data
    {
        public bool Status { get; set; }
        public List<StateMaster> Data { get; set; }
    }
}
