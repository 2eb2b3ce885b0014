/*
 * Shows an object's properties in a reusable property view control. The object name and schema
 * from the parsed path become the query parameters, and subclasses may override the help topic.
 */
using Quest.Toad.DB2.Common;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Trl {
	public abstract class DB2BasePropertyListTrl : DB2BaseSqlTrl, ITrlShowExtended, ITrlHelpTopic {
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the DB2BasePropertyListTrl class with a current connection.
		/// </summary>
		protected DB2BasePropertyListTrl(string trl, IConnection conn)
			: base(trl, conn) {
			// The order matters: the object name is the first parameter and the schema is the
			// second.
			Parameters = new object[] { Parser.DatabaseObject, Parser.Schema };
		}

		#endregion

		#region Public Properties

		public override string Name {
			get {
				return GlobalString.Properties;
			}
			set {
				base.Name = value;
			}
		}

		#endregion

		#region Base Class Overrides

		public override Control Show(Control previous) {
			// CheckControl gets the previous control so it can be reused, and the returned control
			// is then bound to this instance.
			BasePropertyViewControl ctl = BasePropertyViewControl.CheckControl(this, previous);
			ctl.Trl = this;
			return ctl;
		}
		Control ITrlShow.Show() { return Show(null); }
		#endregion


		#region ITrlHelpTopic Members
		
		public virtual string HelpTopic { get { return "1003"; } }

		public string HelpFile { get { return "Toad.chm"; } }

		#endregion
	}
}
