/*
 * Sets up a relationship tab for an ASE object. CreateTrl wraps the object node in a SybaseShowTrl
 * and gives it CreateControl as its control factory. CreateControl shows the node's InternalTrl in
 * an ER diagram control.
 */
using System.Windows.Forms;

using Quest.Toad.Diagramming;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public class RelationshipTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            string err = string.Empty;
            // If the diagram does not support this node's type, a confirmation naming the type is
            // shown, and the diagram control is still built afterwards.
            if (!DiagramForm.IsTypeSupported(trl, ref err))
            {
                ConfirmationForm.Show(Confirmations.OK, ConfirmationButtons.OK, Global.GetString("Database Diagram"),
                    Global.GetString("The {0} cannot be added to the Database Diagram. {1} type objects cannot be modeled.", trl.Description, err));
            }

            var qrd = new ErDiagramControl();
            // Warnings are shown only when ReferenceLevel is above 1; at level 1 or below they are
            // suppressed.
            if (qrd.ReferenceLevel > 1)
                qrd.SuppressWarning = false;
            else
                qrd.SuppressWarning = true;

            // The cast requires a SybaseShowTrl, such as the one made by CreateTrl; any other
            // ShowTrl throws InvalidCastException.
            qrd.AddTrls(null, ((SybaseShowTrl)trl).InternalTrl);
            return (qrd);
        }

        public static ITrl CreateTrl(ITrl objectTrl, Db.IConnection conn)
        {
            var result = new SybaseShowTrl(objectTrl, conn, CreateControl, "RELIATIONSHIP")
                             {Name = Global.GetString("Relationship")};
            return (result);
        }
    }
}
