/*
 * Holds the drop switches for a routine and shows them in a globalized property grid. Destroy is
 * hidden unless the constructor flag allows it, and while Destroy is set the grid shows Restrict
 * as read-only and clears it.
 */
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Diagnostics;
using Quest.Toad.Db;
using Quest.Toad.Drop;

namespace Quest.Toad.DB2.Trl.Subroutine
{
    public sealed class SubroutineDropOption : GlobalizedObject
    {
        private readonly bool showdestroy;

        #region Public Items

        private bool restrict;

        private bool destroy;

        [GlobalizedCategory("Drop Options"),
        GlobalizedName("Destroy"),
        GlobalizedDescription("Destroy compiled SQL procedure"),
        PropertyChange(true)]
        public bool Destroy
        {
            get => this.destroy;

            set => this.destroy = value;
        }

        [GlobalizedCategory("Drop Options"),
         GlobalizedName("Restrict"),
         GlobalizedDescription("Restrict drop")]
        public bool Restrict
        {
            get => this.restrict;

            set => this.restrict = value;
        }

        /// <summary>
        /// Returning false removes a property from the grid, so Destroy is listed only when the
        /// instance was built with bShowDestroy true.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            if (!this.showdestroy && oProp.Name == "Destroy")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clearing restrict here has a side effect: each time the grid asks about Restrict while
        /// Destroy is on, an earlier Restrict choice is dropped.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor property)
        {
            if (this.destroy && property.Name == "Restrict")
            {
                this.restrict = false;
                return true;
            }
            return false;
        }

        #endregion

        public SubroutineDropOption(bool bShowDestroy)
        {
            // Assigns and tests in one step. When Destroy is shown it also starts out true, which
            // makes Restrict read-only from the start.
            if (this.showdestroy = bShowDestroy)
            {
                this.destroy = true;
            }
        }
    }
}
