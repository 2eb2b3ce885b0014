/*
 * A labelled checked list of database partitions; the constructor only runs the designer setup.
 */
using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Doe.Base;
using Quest.Toad.Trl;


namespace Quest.Toad.DB2.Doe
{
		public sealed partial class DatabasePartitionsControl : BaseUserControl
    {
   	
   		#region Constructor
   		public DatabasePartitionsControl()
      {
      	InitializeComponent();
      }
      #endregion	
	
	}

}
