/*
 * Shows the elements of one security label as a two-column grid of component and element.
 * GetDataSource loads the label once through the scripter's node lookup, keyed by the policy name
 * and the label name from the path. On every call it flattens the label's element lists, one list
 * per component, into rows. Show reuses a previous grid control when one is passed, or creates a
 * new one, and binds a fresh table to it. The copy flag does not change the result.
 */
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.Scripter;
using Quest.Toad.DB2.ScriptGeneration;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Quest.Toad.DB2.Trl.LbacSystem
{
	public sealed class SecurityLabelElementsTrl : BaseTrl, ITrlShowCopy, ITrlShowExtended, ITrlShow, ITrlHelpTopic
	{
		/// <summary>
		/// Kept after the first lookup that finds a label; a null result is looked up again on the
		/// next call.
		/// </summary>
		private CNS2SecurityLabel_UDB _label;

		public SecurityLabelElementsTrl(string trl, Quest.Toad.Db.IConnection conn)
			: base(trl, conn)
		{
			Name = "Elements";
		}

		private object GetDataSource()
		{
			if (_label == null)
			{
				// The parent id pairs the policy name from the first extra segment with the label
				// name from the object segment.
				NodeId parentId = NodeId.Create(base.Parser.Extra[0], (SQLObject)31, base.Parser.DatabaseObject, (SQLObject)29, null);
				_label = CNSScripterAdapter.GetCnsNode<CNS2SecurityLabel_UDB>(Connection, parentId, new DB2Scripter.Factory());
			}
			// A new table is built on each call, so a rebound grid never shares rows with an
			// earlier binding.
			DataTable dataTable = new DataTable();
			dataTable.Columns.Add("Component", typeof(string));
			dataTable.Columns.Add("Element", typeof(string));
			// When no label is found, the table has both columns but no rows.
			if (_label != null)
			{
				// For example, component LEVEL with elements A and B gives the rows (LEVEL, A) and
				// (LEVEL, B).
				foreach (KeyValuePair<string, IList<string>> item in _label.GetElements())
				{
					string key = item.Key;
					foreach (string element in item.Value)
					{
						dataTable.Rows.Add(new object[2] { key, element });
					}
				}
			}
			return dataTable;
		}

		public Control Show(Control previous)
		{
			return Show(previous, false);
		}

		public Control Show(Control previous, bool copy)
		{
			BaseGridViewControl baseGridViewControl;
			// Any BaseGridViewControl is reused, including a derived type; anything else, or null,
			// gets a new control.
			if (previous is BaseGridViewControl)
			{
				baseGridViewControl = (BaseGridViewControl)previous;
			}
			else
			{
				baseGridViewControl = new BaseGridViewControl();
			}
			baseGridViewControl.Grid.DataSource = GetDataSource();
			return baseGridViewControl;
		}

		public Control Show()
		{
			return Show((Control)null);
		}

		public string HelpTopic => "Security_Label\\Security_Label.htm";

		public string HelpFile => "TS90.chm";
	}
}
