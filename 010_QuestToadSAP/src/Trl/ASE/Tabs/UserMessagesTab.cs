/*
 * Builds the tabs for a user-defined message. CreateTrl makes a properties tab whose view has only
 * an empty General category and gets its data from ErrorMessageInformationSql. CreateBindTrl makes
 * a Bindings grid tab. The check-constraint, foreign-key and binding-data trls pass null where
 * other tabs pass a control factory, and each one calls InvalidateCache once its SQL and
 * parameters are set. Every trl here queries with the Name of the trl it was given and builds its
 * path from that trl's Location plus a fixed suffix.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.UserMessages;
using Quest.FastData;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Args; 
using Quest.Toad.Trl.Args.Tab;
using Quest.Toad.Trl.Args.TrlCallback;
using Quest.Toad.Db;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    /// <summary>
    /// Functions for building the user messages tab.
    /// </summary>
    public static class UserMessagesTab
    {
        /// <summary>
        /// Creates a control for the passed in <see cref="ShowTrl" /> object.
        /// </summary>
        /// <param name="trl"><see cref="ShowTrl" /> to create a control for.</param>
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            // Only the General category is created and no fields are added, unlike the user and
            // view property tabs.
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl(trl, oldControl);
            control.Categories.Clear();
            control.Fields.Clear();
            VerticalGridCategory general = control.Categories.Add(Global.GetString("General"));
            control.DefaultCategory = general;
            control.Trl = trl;

            return control;
        }

        #region Trl Creation
        /// <summary> Creates a user message trl object. </summary>
        public static ITrl CreateTrl(UserMessagesTrl trl, IConnection conn)
        {
            // No QueryDone handler is attached, so the result keeps the column names returned by
            // the query.
            SybaseShowTrl result = new SybaseShowTrl(
               trl.Location + "/UserMessageInfo",
               conn,
               CreateControl);
            result.Name = Global.GetString("Properties");
            result.Sql = InitSql.ErrorMessageInformationSql;
            result.Parameters = new object[] { trl.Name };

            return result as ITrl;
        }
        private static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = (ShowTrl)sender;

            FastUtil.RenameCaption(trl.FastTable, "language", Global.GetString("Language"));
            FastUtil.RenameCaption(trl.FastTable, "description", Global.GetString("Description"));
        }

        /// <summary>
        /// Control generation.
        /// </summary>
        public static Control CreateBindControl(ShowTrl trl, Control oldControl)
        {
            // Uses the same grid control pattern as the permission tabs: CheckControl, then assign
            // the trl.
            BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl);
            control.Trl = trl;
            return control;
        }

        /// <summary>
        /// Binding trl for messages.
        /// </summary>
        public static ITrl CreateBindTrl(ITrl objectTrl, IConnection conn)
        {
            // Accepts any ITrl and uses only its Location and Name.
            SybaseShowTrl result = new SybaseShowTrl(
                objectTrl.Location + "/MessagesBindings",
                conn,
                CreateBindControl);
            result.Name = Global.GetString("Bindings");
            result.Sql = UserMessagesListTrl.BindingDataForErrorSql;
            result.Parameters = new object[] { objectTrl.Name };

            return result as ITrl;
        }

        /// <summary>
        /// Check contains all related column names and data.
        /// </summary>
        public static ITrl CreateBindCheckConstainTrl(ITrl trl, IConnection conn)
        {
            // With null as the control factory, this trl supplies no control of its own.
            SybaseShowTrl result = new SybaseShowTrl(
                trl.Location + "/UserMessages/CheckConstains",
                conn,
                null);
            result.Name = Global.GetString("Properties");
            result.Sql = UserMessagesListTrl.CheckConstainListSql;
            result.Parameters = new object[] { trl.Name };
            // InvalidateCache is called after Sql and Parameters are assigned.
            result.InvalidateCache();

            return result as ITrl;
        }

        /// <summary>
        /// Check of foreing keys data.
        /// </summary>
        public static ITrl CreateBindFKeyTrl(ITrl trl, IConnection conn)
        {
            SybaseShowTrl result = new SybaseShowTrl(
                trl.Location + "/UserMessages/ForeinKeys",
                 conn,
                null);
            result.Name = Global.GetString("Properties");
            result.Sql = UserMessagesListTrl.ForeinKeysListSql;
            result.Parameters = new object[] { trl.Name };
            result.InvalidateCache();

            return result as ITrl;
        }

        /// <summary>
        /// Binding data trl.
        /// </summary>
        public static ITrl CreateMessageBindingTrl(UserMessagesTrl trl, IConnection conn)
        {
            // Uses the same SQL and parameter as CreateBindTrl, but under a different path and
            // with no control.
            SybaseShowTrl result = new SybaseShowTrl(
                trl.Location + "/UserMessages/BindingData",
                conn,
                null
               );
            result.Name = Global.GetString("Properties");
            result.Sql = UserMessagesListTrl.BindingDataForErrorSql;
            result.Parameters = new object[] { trl.Name };
            result.InvalidateCache();

            return result as ITrl;
        }
        #endregion
    }
}
