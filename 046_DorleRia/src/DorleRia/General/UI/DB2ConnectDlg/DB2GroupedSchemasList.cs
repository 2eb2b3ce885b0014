/*
 * Frames a DB2SchemasScriptList in a titled group control, sets the group title through
 * HeaderText, and passes DataChanged subscriptions on to the inner list.
 */
#region namespaces
using System.Windows.Forms;
using System.Data.Common ;
#endregion

namespace DorleRia.General.UI.DB2ConnectDlg
{
	public partial class DB2GroupedSchemasList : DorleRia.General.UI.Base.UCBaseDC
	{
		#region ~

		public DB2GroupedSchemasList()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		#endregion

		#region Properties

		public string HeaderText
        { 
			get {return gbSchemas.Text; }
			set{if (gbSchemas.Text != value) gbSchemas.Text = value;}
		}

		public DB2SchemasScriptList SchemaListCtrl
        {
			// Exposes the inner list so callers such as DB2DualScriptDB.IsFilled can query it
			// directly.
			get { return this.dB2SList; }
		}
		#endregion

        #region Events

        public event ServerEventHandler DataChanged
        {
            add
            {
                dB2SList.DataChanged += value;
            }
            remove
            {
                dB2SList.DataChanged -= value;
            }
        }

        #endregion
    }
}
