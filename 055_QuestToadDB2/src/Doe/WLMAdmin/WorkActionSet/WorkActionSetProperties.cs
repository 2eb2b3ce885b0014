/*
 * Holds the editable settings of a DB2 work action set for a property grid: the enabled flag, a
 * comment, the work class set, the target database manager object (type and name) and a list of
 * work actions. Setting the work class set, target type or target name raises static events, and
 * changing the target type first clears the name. The names travel through XML as plain strings
 * via the Storage properties, and SetWASFromTemplate turns those stored strings back into TRL
 * objects. TargetObjectList and WorkClassSetList, whose names the TrlEditor attributes give, build
 * SQL-backed lists for the drop-downs and return null without a Connection.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;

using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.Db;
using Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.DB2.Trl.WLMAdmin.WorkClassSet;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.WLMAdmin.WorkActionSet
{
	[XmlRoot (ElementName = "Work Action Set")]
	public sealed class WorkActionSetProperties :BaseObjectProperties
	{
		#region constants
		private const string STR_General = "\t\t\tGeneral";
		private const string STR_DatabaseManager = "\tDatabase Manager Object";
		#endregion constants

		#region members
		private string m_workClassSetNameStorage;
		private string m_objectNameStorage;
		private ActionSetTargetInd m_forServiceClass;
		private ITrl m_workClassSetName;
		private ITrl m_objectName;
		#endregion members

		public class WCSNEventArgs : EventArgs
		{
			public string WorkClassSetName;
		}
		public delegate void WCSNChanged (object sender, WCSNEventArgs e);
		/// <summary>
		/// Static, so subscribers hear changes from every instance; the sender argument identifies
		/// which set changed.
		/// </summary>
		public static event WCSNChanged WCSNChange;

		public class ActionSetEventArgs : EventArgs
		{
			public ActionSetTargetInd ActionSetType;
			public string ActionSetName;
		}
		public delegate void ActionSetChanged (object sender, ActionSetEventArgs e);
		public static event ActionSetChanged ActionSetChange;

		public WorkActionSetProperties ()
		{
			// New sets start out enabled.
			Enable = true;
		}

		public WorkActionSetProperties (IConnection connection) : this ()
		{
			Connection = connection;
		}

		#region general properties

		[GlobalizedName ("Enabled")]
		[GlobalizedDescription ("Determines if the work action is enabled and will be considered when database activities are submitted")]
		[GlobalizedCategory (STR_General)]
		[PropertyOrder (0)]
		[PropertyChange]
		public Boolean Enable { get; set; }

		[GlobalizedName ("Comment")]
		[GlobalizedCategory (STR_General)]
		[PropertyOrder (3)]
		[GlobalizedDescription ("")]
		public string Comments { get; set; }

		private BindingList<WorkActionProperties> m_workActions = new BindingList<WorkActionProperties> ();
		[Browsable (false)]
		public BindingList<WorkActionProperties> WorkActions
		{
			get { return m_workActions; }
		}

		[TrlEditor ("WorkClassSetList", TrlDisplayType.Name)]
		[Required (typeof (TrlEditor))]
		[Editor (typeof (TrlEditor), typeof (UITypeEditor))]
		[GlobalizedName ("Work class set")]
		[GlobalizedCategory (STR_General)]
		[PropertyChange]
		[PropertyOrder (1)]
		[GlobalizedDescription ("The work class set containing the work classes on which the actions will be performed")]
		[XmlIgnore]
		public ITrl WorkClassSetName
		{
			get { return m_workClassSetName; }
			set
			{
				m_workClassSetName = value;
				if (WCSNChange != null)
					WCSNChange (this, new WCSNEventArgs () { WorkClassSetName = m_workClassSetName == null ? null : m_workClassSetName.Name });
			}
		}
		#endregion general properties

		#region Database manager properties

		[GlobalizedName ("Type")]
		[GlobalizedDescription ("The database manager object to which the actions will apply")]
		[GlobalizedCategory (STR_DatabaseManager)]
		[PropertyOrder (0)]
		[PropertyChange]
		[TypeConverter (typeof (EnumFilteredConverter))]
		[EnumFilter ("ForFilter")]
		public ActionSetTargetInd ForServiceClass
		{
			get { return m_forServiceClass; }
			set
			{
				m_forServiceClass = value;
				// Assigning through the ObjectName setter raises ActionSetChange itself, so
				// listeners get two notifications per type change, and both carry a null name.
				ObjectName = null;
				if (ActionSetChange != null)
				{
					// ObjectName was just cleared, so s is always null here.
					string s = ObjectName == null ? null : ObjectName.Name;
					ActionSetChange (this, new ActionSetEventArgs () { ActionSetType = m_forServiceClass, ActionSetName = s });
				}
			}
		}

		[TrlEditor ("TargetObjectList", TrlDisplayType.Name)]
		[Required (typeof (TrlEditor))]
		[Editor (typeof (TrlEditor), typeof (UITypeEditor))]
		[GlobalizedName ("\t\t\t Name")]
		[GlobalizedDescription ("The name of the database manager object to which the actions will apply")]
		[GlobalizedCategory (STR_DatabaseManager)]
		[PropertyOrder (1)]
		[PropertyChange]
		[XmlIgnore]
		public ITrl ObjectName
		{
			get { return m_objectName; }
			set
			{
				m_objectName = value;
				if (ActionSetChange != null)
				{
					string s = ObjectName == null ? null : ObjectName.Name;
					ActionSetChange (this, new ActionSetEventArgs () { ActionSetType = m_forServiceClass, ActionSetName = s });
				}
			}
		}
		#endregion

		#region non-UI properties

		[Browsable (false)]
		[PropertyChange]
		public string Name { get; set; }

		/// <summary>
		/// Filter for the Type drop-down: WORKLOAD is offered only when the server version is
		/// 9.7 or later; every other target type is always offered. Requires Connection to be
		/// set.
		/// </summary>
		public bool ForFilter(ActionSetTargetInd type)
		{
			// The || short-circuits, so Connection is read only when the type is Workload.
			return
				type != ActionSetTargetInd.Workload ||
				Connection.Version.CompareTo(Constants.Versions.V97) >= 0;
		}
		#endregion non-UI properties

		#region utility methods

		public void Add (WorkActionProperties wcp)
		{
			// A work action that has no connection of its own takes this set's connection; one
			// that already has a connection keeps it.
			if (wcp.Conn == null)
				wcp.Conn = Connection;
			m_workActions.Add (wcp);
		}

		[Browsable (false)]
		public int Count { get { return WorkActions.Count; } }
		protected override bool ForceReadOnly (System.ComponentModel.PropertyDescriptor property)
		{
			// The target name is locked only while the target type is
			// SYSDEFAULTSYSTEMSERVICECLASS; every other property, and ObjectName under any other
			// type, stays editable.
			if (property.Name == "ObjectName")
			{
				if (ForServiceClass == ActionSetTargetInd.SYSDEFAULTSYSTEMSERVICECLASS)
					return true;
			}

			return false;
		}

		private ITrl BuildWorkActionSetTrl (string workActionSetName)
		{
			ITrl trl = Connection.TypeTrl;
			// Builds a location under the connection's type TRL and sets the parser's
			// DatabaseObject to the given name, then wraps the result as a WorkClassSetTrl.
			// SetWASFromTemplate uses this for both the work class set and the target object name.
			string workClassSetLocation = trl.Location + "WORKACTIONSET/QUEST_SCHEMA_PLACE_HOLDER";

			TrlParser p = new TrlParser (workClassSetLocation);
			p.DatabaseObject = workActionSetName;
			WorkClassSetTrl result = new WorkClassSetTrl (p.Trl, Connection);
			return result;
		}

		[Browsable (false)]
		public string ObjectNameStorage
		{
			// The getter reports the live TRL's name, not the stored string, so an assigned value
			// is not read back until SetWASFromTemplate applies it.
			get { return ((ObjectName == null) ?
				string.Empty :
			ObjectName.Name); }
			// This only fills the backing string that SetWASFromTemplate reads later.
			set { m_objectNameStorage = value; }
		}

		[Browsable (false)]
		public string WorkClassSetStorage
		{
			get { return ((WorkClassSetName == null) ?
				string.Empty :
			WorkClassSetName.Name); }
			set { m_workClassSetNameStorage = value; }
		}

		public void SetWASFromTemplate()
		{
			// The work class set is applied before the object name, and each assignment raises its
			// change event. A null or empty stored name is skipped and leaves the current value in
			// place.
			if (!String.IsNullOrEmpty (m_workClassSetNameStorage))
				WorkClassSetName = BuildWorkActionSetTrl(m_workClassSetNameStorage);
			if (!String.IsNullOrEmpty(m_objectNameStorage))
				ObjectName = BuildWorkActionSetTrl(m_objectNameStorage);
		}

		#endregion utility methods

		[Browsable (false)]
		public ITrl TargetObjectList
		{
			get
			{
				if (Connection == null)
					return null;

				ITrl thisTrl = Connection.TypeTrl;
				string baseLocation = thisTrl.Location + "WORKCLASSSET/QUEST_SCHEMA_PLACE_HOLDER/" +
					TrlParser.Encode (WorkClassSetName);
				string statement;
				// ServiceClass lists top-level service classes whose names do not start with
				// SYSDEFAULT. Workload lists all workloads except SYSDEFAULTADMWORKLOAD. Any other
				// type, such as SYSDEFAULTSYSTEMSERVICECLASS, gets no list, which matches the name
				// being read-only for that type.
				switch (m_forServiceClass)
				{
					case ActionSetTargetInd.ServiceClass:
						// FOR FETCH ONLY WITH UR makes the query read-only and lets it run at
						// DB2's uncommitted read isolation.
						statement = "select * from " +
							"syscat.serviceclasses where serviceclassname not like 'SYSDEFAULT%' and parentserviceclassname is null " +
							"for fetch only with ur;";
						break;
					case ActionSetTargetInd.Workload:
						statement = "select workloadname from syscat.workloads " +
							"where workloadname <> 'SYSDEFAULTADMWORKLOAD' " +
							"for fetch only with ur;";
						break;
					default:
						return null;
				}
				string location = Connection.TypeTrl.Location + "WORKCLASSSETS/";
				// Each get builds a new SqlTrl and invalidates its cache before setting the
				// statement.
				SqlTrl st = new SqlTrl(location, Connection);
				st.InvalidateCache ();
				st.Statement = statement;
				return st;
			}
		}

		[Browsable(false)]
		public ITrl WorkClassSetList
		{
			get
			{
				if (Connection == null)
					return null;

				ITrl thisTrl = Connection.TypeTrl;
				string baseLocation = thisTrl.Location + "WORKCLASSSET/QUEST_SCHEMA_PLACE_HOLDER/" +
					TrlParser.Encode (WorkClassSetName);
				// Lists every work class set in the catalog, with no filtering.
				string statement = "SELECT WORKCLASSSETNAME FROM SYSCAT.WORKCLASSSETS for fetch only with ur;";
				string location = Connection.TypeTrl.Location + "WORKCLASSSETS/";
				SqlTrl st = new SqlTrl(location, Connection);
				st.InvalidateCache();
				st.Statement = statement;
				return st;
			}
		}
	}
}
