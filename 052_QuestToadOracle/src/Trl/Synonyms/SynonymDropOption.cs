/*
 * Holds the single Force flag shown as a drop option for synonyms; it starts as false.
 */
using System;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Trl.Synonyms {
    public sealed class SynonymDropOption : GlobalizedObject { 
        private Boolean _force;

        [GlobalizedCategory("Drop Options"), GlobalizedName("Force"), GlobalizedDescription("Force drop")]
        public Boolean Force {
            get { return _force; }
            set { _force = value; }
        }
    }
}
