/*
 * Reuses the old control if it is a PgTableDataViewControl and otherwise creates one, then binds
 * the item with background processing on; an item that is not a DataTabShowTrl binds as null.
 */
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Processing;
using Quest.Toad.Trl;

namespace Quest.Toad.Postgres.Dov
{
    public class PgTableDataViewControl:TableDataViewControl
    {
        public static Control CreateTdTableDataViewControl(ShowTrl trl, Control oldControl)
        {
            PgTableDataViewControl control = oldControl as PgTableDataViewControl;

            if (control == null)
                control = new PgTableDataViewControl();

            trl.BackgroundProcessing = true;
            control.Trl = trl as DataTabShowTrl;
            return control;
        }
    }
}
