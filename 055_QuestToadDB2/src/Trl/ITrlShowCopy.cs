/*
 * Adds to ITrlShowExtended a Show that takes a control and a copy flag.
 */
using System.Windows.Forms;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl
{
   public interface ITrlShowCopy: ITrlShowExtended
   {
      Control Show(Control control, bool copy);
   }
}
