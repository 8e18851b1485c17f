/*
 * Hold an API answer listing branches: a Status flag and Data records, saved into OfficeMaster by
 * BranchId.
 */
using System.Collections.Generic;

namespace MiviVik
{
    public class Branch
    {
        public string BranchName { get; set; }
        public int BranchId { get; set; }
        public string CityName { get; set; }
    }

    public class CFBranchAPI_Data
    {
        public bool Status { get; set; }
        public List<Branch> Data { get; set; }
    }
}
