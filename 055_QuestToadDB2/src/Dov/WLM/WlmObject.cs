/*
 * Shared base for the WLM data classes, adding a partition number, reset text and a Trl reference,
 * all hidden from property browsing.
 */
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using System;


namespace Quest.Toad.DB2.Dov.WLM
{
    public class WlmObject : GlobalizedObject
    {
        public WlmObject()
        {}

        [Browsable(false)]
        public virtual short dbpartitionnum { get; set; }

        [Browsable(false)]
        public String last_reset { get; set; }

        [Browsable(false)]
        public ITrl Trl { get; set; }
    }
}
