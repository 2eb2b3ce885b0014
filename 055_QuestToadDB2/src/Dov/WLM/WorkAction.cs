/*
 * Holds a work action as settable properties: its name and ID, the names and IDs of an action set
 * and a work class, and the enabled flag and type as text.
 */
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Dov.WLM
{
    public sealed class WorkAction : WlmObject
    {
        public string actionname { get; set; }
        public int actionid { get; set; }
        public string actionsetname { get; set; }
        public int actionsetid { get; set; }
        public string workclassname { get; set; }
        public int workclassid { get; set; }
        public string enabled { get; set; }
        public string actiontype { get; set; }
    }
}
