/*
 * Cache entry for ODBC objects that settles open transactions on the trl's connection before
 * discarding cached data. Every drop, create and alter notification goes through InvalidateCache
 * with update set to true. Subclasses that override InvalidateCache therefore also decide what
 * these notifications do.
 */
using Quest.Toad.Cache;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Windows.Forms;

namespace Quest.Toad.Odbc.LiveCache
{
    [Serializable]
    public class OdbcCache : SimpleObjectCache
    {
        #region Constructor
        public OdbcCache(ITrl trl, object data) : base(trl, data) { }
        #endregion

        #region Cache Invalidation methods
        /// <summary>
        /// Nothing is invalidated when Trl.Connection is null. With open transactions the user is
        /// asked: Yes commits and No rolls back, and both then invalidate. Any other dialog result
        /// leaves the cache and the transaction as they are.
        /// </summary>
        public override void InvalidateCache(bool update)
        {
            // If there are open transactions, ask user if they want to commit them
            if (Trl.Connection != null)
            {
                if (Trl.Connection.CheckForTransactions())
                {
                    DialogResult result = Toad.Gui.Confirmations.ConfirmationForm.Show(
                        (Enum)Confirmations.UnCommittedChanges,
                        ConfirmationButtons.YesNo,
                        Global.ApplicationTitle,
                        Global.GetString("You have uncommitted changes on connection {0}. Do you want to commit them?", Trl.Connection.Name));
                    if (result == DialogResult.Yes)
                    {
                        Trl.Connection.Commit();
                        base.InvalidateCache(update);
                    }
                    else if (result == DialogResult.No)
                    {
                        Trl.Connection.Rollback();
                        base.InvalidateCache(update);
                    }
                }

                else
                {
                    base.InvalidateCache(update);
                }
            }
        }

        /// <summary>
        /// This and the three notifications below all funnel into the same invalidation, including
        /// its transaction prompt.
        /// </summary>
        public override void DropNotification(DBObjectEventArgs args)
        {
            InvalidateCache(true);
        }

        public override void DBObjectDropNotification(object sender, DBObjectEventArgs args)
        {
            InvalidateCache(true);
        }

        public override void DBObjectCreateNotification(object sender, DBObjectEventArgs args)
        {
            InvalidateCache(true);
        }

        public override void DBObjectAlterNotification(object sender, DBObjectEventArgs args)
        {
            InvalidateCache(true);
        }
        #endregion
    }
}
