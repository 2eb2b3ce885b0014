/*
 * Holds work class and work class set names and IDs; unlike the WLM types beside it, it has no
 * base class.
 */
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Dov.WLM
{
    public sealed class WorkClass
    {
        public string workclasssetname { get; set; }

        public string workclassname { get; set; }

        public int workclasssetid { get; set; }

        public int workclassid { get; set; }
    }
}
