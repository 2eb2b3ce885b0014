using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Dov
{
    /// <summary>Detail tab of a Java archive: the classes it holds.</summary>
    public class JarClassesViewControl : SqlTrlViewControl
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            JarClassesViewControl control = oldControl as JarClassesViewControl;
            if (control == null)
                control = new JarClassesViewControl();
            control.Trl = trl;
            return control;
        }

        /// <summary>A class row opens no node of its own.</summary>
        public static ITrl CreateJarClassesViewTrl(ITrl parent, FastRow row)
        {
            return null;
        }
    }
}
