/*
 * Marks an enum field to be left out of the value list while altering; the parameterless form
 * means Hide is true.
 */
using System;

namespace Quest.Toad.SAP.Util
{
    [AttributeUsage( AttributeTargets.Field )]
    public class HideForAlterAttribute : Attribute
    {
        private bool hide;

        public HideForAlterAttribute( bool hide )
        {
            this.hide = hide;
        }

        public HideForAlterAttribute()
            : this( true )
        {
        }

        public bool Hide
        {
            get
            {
                return hide;
            }
        }
    }
}
