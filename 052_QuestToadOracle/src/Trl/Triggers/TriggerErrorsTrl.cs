/*
 * Shows a trigger's compile errors in a grid docked at the bottom. The rows come from the DBA_ or
 * ALL_ errors view text that Init registers under the shared listErrors entry. The constructor
 * binds the trigger's schema and name, taken from its URI, and rows come back ordered by sequence
 * with the error text, line and column.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.ActionManagement;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;
namespace Quest.Toad.Oracle.Trl.Triggers
{
    public sealed class TriggerErrorsTrl : SqlTrl, ITrlShowExtended, ITrlObjectDock
    {
        private static readonly Sql listErrors = new Sql(typeof(TriggerErrorsTrl), "listErrors", "Show errors");

        /// <summary>
        /// {0} becomes DBA or ALL in Init. The object type is fixed to TRIGGER in the text itself,
        /// so only trigger errors match the owner and name binds.
        /// </summary>
        private static string errors = "Select type \"Object Type\", text \"Error\", Line \"Line\", Position \"Column\" From sys.{0}_Errors where OWNER=:f1 and name=:f2 and type='TRIGGER' order by sequence";

        public TriggerErrorsTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            TrlParser parser = new TrlParser(uri);
            Sql = listErrors;
            Name = Global.GetString("Errors");
            Description = Global.GetString("{0} {1}", parser.Type, Name);
            Parameters = new object[] { parser.Schema, parser.DatabaseObject, parser.Type };
        }

        public static void Init()
        {
            listErrors.Add(String.Format(errors, "DBA"), "Oracle", "8.1", "DBA");
            listErrors.Add(String.Format(errors, "ALL"), "Oracle", "8.1", "NONDBA");
        }


        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        /// <summary>
        /// Keeps the previous control if it is a grid view, so one grid can serve several nodes;
        /// otherwise it creates one. ITrlShow.Show passes null and so always gets a new grid.
        /// </summary>
        public Control Show(Control previous)
        {
            Quest.Toad.Dov.BaseGridViewControl control = previous as Quest.Toad.Dov.BaseGridViewControl;
            if (control == null)
            {
                control = new Quest.Toad.Dov.BaseGridViewControl();
            }
            control.Trl = this;
            return control;
        }

        Control ITrlShow.Show()
        {
            return Show(null);
        }

        public ActionDockLocation DockSide
        {
            get { return ActionDockLocation.Bottom; }
        }
    }
}
