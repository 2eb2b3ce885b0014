/*
 * Tree node for database configuration parameters. It shows a parameters view, lists one child
 * ShowParametersTrl per connection node, and wraps its placeholder data in a DBParametersCache,
 * whose invalidation reaches those per-node children.
 */
using System.Windows.Forms;
using Quest.Toad.ActionManagement;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov.Parameters;
using Quest.Toad.DB2.Lib;
using Quest.Toad.DB2.Main.Debugger;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Parameters
{
	public sealed class DBParametersTrl : CachedTrl, ITrlShowExtended, ITrlShow, ITrlList, ITrlUpdate, ITrlHelpTopic
	{
		private readonly string m_HelpId;

		public DBParametersTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Name = "DB " + DB2Captions.Parameters;

			m_HelpId = @"Configuration_Params\Configuration_Parameters.htm";
		}

		#region ITrl members
		protected override object GenerateData
		{
			// The data is a bare placeholder object because the node holds no values itself;
			// EncapsulateData wraps it in a DBParametersCache.
			get { return new object(); }
		}
		#endregion

		public Control Show()
		{

			return Show(null);
		}

		public Control Show(Control previous)
		{
            DBParametersViewControl view = previous as DBParametersViewControl;

            if (view == null)
            {
                view = new DBParametersViewControl();
            }

			// Only a newly created view gets a SimpleExtensible attached, so a reused previous
			// view is not extended a second time.
			if (view != previous && view != null)
            {
                new SimpleExtensible(view, Connection);
            }



			if (view != null)
			{
				view.Trl = this;
			}

			return view;
		}

		public TrlCollection GetTrls()
		{
			TrlCollection trls = new TrlCollection();

            // The cast requires a DB2ToadConnection, and any other connection type throws
            // InvalidCastException. Each node number becomes a child path; for example, node 0
            // gives Location + "/0".
            DB2ToadConnection connection = (DB2ToadConnection)Connection;
			foreach (short nodeNumber in connection.Nodes)
			{
				trls.Add(new ShowParametersTrl(Location + "/" + nodeNumber.ToString(), Connection));
			}

			return trls;
		}

		public bool Processing
		{
			get { return false; }
		}

		public bool BackgroundProcessing
		{
			get
			{
				return false;
			}
			set
			{
				return;
			}
		}
		protected override object EncapsulateData(object data)
		{
			return new DBParametersCache(this, data);
		}

		#region ITrlHelpTopic
		public string HelpTopic
		{
			get { return m_HelpId; }
		}

		public string HelpFile
		{
			get { return "TS90.chm"; }
		}

		#endregion
	}
}
