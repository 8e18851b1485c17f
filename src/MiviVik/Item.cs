/*
 * Hold an API answer listing items: a Status flag and Data records keyed by ItemId.
 */
using System.Collections.Generic;

namespace MiviVik
{
    public class Item
    {
        public string ItemName { get; set; }
        public int ItemId { get; set; }
    }

    public class CFItemAPI_Data
    {
        public bool Status { get; set; }
        public List<Item> Data { get; set; }
    }
}
