/*
 * Gives a table its Relationships node, shown as an ER diagram control that is reused when the
 * previous control already is one and is otherwise created new.
 */
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Diagramming;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Postgres.Trl.Tables
{
	public sealed class TableReferencesTrl : BaseTrl, ITrlShowExtended
    {
        public TableReferencesTrl(string trl, IConnection conn) : base(trl, conn)
        {
            Name = Description = Global.GetString("Relationships");
        }

        public Control Show(Control previous)
        {
            ErDiagramDovControl control = previous as ErDiagramDovControl;
            if (control == null)
            {
				control = new ErDiagramDovControl();
            }
            control.Trl = this;

            return control;
        }

        /// <summary>
        /// The interface call passes null, so it always builds a new diagram control.
        /// </summary>
        Control ITrlShow.Show()
        {
            return Show(null);
        }
    }
}
