// Stand-in for the desktop host's relation dialog: lists the data set's relations.
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.DataReport
{
    public class RelationDefinitionForm : Form
    {
        public RelationDefinitionForm(DataSet dataSet)
        {
            Text = "Relations";
            ListBox list = new ListBox { Dock = DockStyle.Fill };
            foreach (DataRelation relation in dataSet.Relations)
                list.Items.Add(relation.RelationName);
            Controls.Add(list);
        }
    }
}
