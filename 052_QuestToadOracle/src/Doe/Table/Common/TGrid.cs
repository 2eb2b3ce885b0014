/*
 * Wraps a Toad grid so that the Delete and Insert keys, and Tab in the NotNull column, are passed
 * on as events for the owner to act on. After the constructor, Editable is cleared in
 * PreviewKeyDown before each key and set again at the end of KeyDown. A handled key therefore runs
 * while the grid is read-only and leaves it editable until the next key press.
 */
using System.Windows.Forms;
using Quest.Toad.Grid;

namespace Quest.Toad.Oracle.Doe.Table.Common
{
    public sealed class TGrid : ToadGridControl
    {
        public TGrid()
        {
            GridControl.PreviewKeyDown += GridControl_PreviewKeyDown;
            GridControl.KeyDown += GridControl_KeyDown;

            // Starts read-only; the two key handlers then toggle it around each key.
            Editable = false;
        }

        private void GridControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                executeDelete();

            if (e.KeyCode == Keys.Insert)
                executeInsert();
            if (e.KeyCode == Keys.Tab)
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)GridControl.MainView;

                // Tab raises ResumeNext only when the focused column is bound to the NotNull
                // field.
                if (view.FocusedColumn.FieldName == "NotNull")
                {
                    executeResumeNext();
                }
            }

            // Runs after every key, handled or not, undoing the false set in PreviewKeyDown.
            Editable = true;
        }

        public event KeyPressedEventHandler KeyDeletePressed;
        /// <summary>
        /// Raises with null event args, so handlers must not read them; does nothing when no
        /// handler is attached.
        /// </summary>
        private void executeDelete()
        {
            if (KeyDeletePressed != null)
                KeyDeletePressed(this, null);
        }

        public event KeyPressedEventHandler KeyInsertPressed;

        public event KeyPressedEventHandler ResumeNext;
        private void executeInsert()
        {
            if (KeyInsertPressed != null)
                KeyInsertPressed(this, null);
        }
        private void executeResumeNext()
        {
            if (ResumeNext != null)
                ResumeNext(this, null);
        }

        private void GridControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            Editable = false;
        }
    }
}
