// Own code: sets the mouse cursor for a long operation and puts the previous one back afterwards.
using System.Collections.Generic;
using System.Windows.Forms;

namespace DorleRia.General.UI
{
    public static class CursorStorage
    {
        private static readonly Stack<Cursor> s_saved = new Stack<Cursor>();

        public static void SetCursor(Cursor cursor)
        {
            s_saved.Push(Cursor.Current);
            Cursor.Current = cursor;
        }

        public static void RestoreCursor()
        {
            Cursor.Current = s_saved.Count > 0 ? s_saved.Pop() : Cursors.Default;
        }
    }
}
