using System;
using Quest.Toad.Trl;
using Quest.Toad.Debugger;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Debugger
{
	/// <summary>
	/// Holds one debuggable routine together with its breakpoints keyed by Bid and its watch
	/// variables keyed by Vid.
	/// </summary>
	public sealed class Routine
	{
		private string		type;
		/// <summary>
		/// Breakpoint access takes no lock, unlike the variable table, so callers must keep
		/// breakpoint changes on one thread.
		/// </summary>
		private readonly System.Collections.Hashtable breakpoints = new System.Collections.Hashtable(50);
		private readonly System.Collections.Hashtable variables = new System.Collections.Hashtable(100);

		public Routine(string schema, string name, string specific, string type, string rid, string vers)
		{
			Rid = rid;
			Schema = schema;
			Name = name;
			Specific = specific;
			this.type = type;
			Version = vers;
		}

		/// <summary>
		/// Adding a Vid that is already present leaves the existing Variable in place and drops the
		/// new one.
		/// </summary>
		public void AddVariable(Variable var)
		{
			lock (variables.SyncRoot)
			{
				if (!variables.ContainsKey(var.Vid))
				{
					variables.Add(var.Vid, var);
				}
			}
		}

		/// <summary>
		/// The ValueUpdated handlers are cleared before the variable is dropped, so no listener is
		/// left attached to a removed variable.
		/// </summary>
		public void RemoveVariable(Variable var)
		{
			lock (variables.SyncRoot)
			{
				if (variables.ContainsKey(var.Vid))
				{
					var.ClearEvent();
					variables.Remove(var.Vid);
				}
			}
		}

		public Variable GetVariable(string vid)
		{
			lock (variables.SyncRoot)
			{
				if (variables.ContainsKey(vid))
					return (Variable)variables[vid];
				return null;
			}
		}

		/// <summary>
		/// Returns a snapshot array, so callers can iterate it while other threads change the
		/// table.
		/// </summary>
		public Variable[] GetVariables(bool visibleOnly)
		{
			lock (variables.SyncRoot)
			{
				System.Collections.ArrayList variableList = new System.Collections.ArrayList(variables.Count);
				foreach (Variable v in variables.Values)
				{
					if (!visibleOnly || v.Visible)
						variableList.Add(v);
				}
				return (Variable[])variableList.ToArray(typeof(Variable));
			}
		}
		
		public Breakpoint[] GetBreakpoints()
		{
			System.Collections.ArrayList breakpointList = new System.Collections.ArrayList(breakpoints.Count);
			breakpointList.AddRange(breakpoints.Values);
			return (Breakpoint[])breakpointList.ToArray(typeof(Breakpoint));
		}

		public void AddBreakpoint(Breakpoint point)
		{
			if (!breakpoints.ContainsKey(point.Bid))
				breakpoints.Add(point.Bid, point);
		}

		public void RemoveBreakpoint(Breakpoint point)
		{
			if (breakpoints.ContainsKey(point.Bid))
				breakpoints.Remove(point.Bid);
		}

		/// <summary>
		/// Unlike GetVariable, an unknown id throws here instead of returning null.
		/// </summary>
		public Breakpoint GetBreakpoint(string bid)
		{
			if (breakpoints.ContainsKey(bid))
				return (Breakpoint)breakpoints[bid];
			throw new Quest.Toad.Exceptions.BaseException(
				string.Format("Breakpoint {0} not yet defined", bid));
		}

		public string Schema { get; set; }
		public string Name { get; set; }

		public string Specific { get; set; }

		public string Type
		{
			get { return type; }
			set { type = value; }
		}

		/// <summary>
		/// Throws if Type is not one of the routine type codes "0" to "3".
		/// </summary>
		public string TrlType
		{
			get
			{
				return Utility.RoutineType2TrlType(type);
			}
		}

		public string Rid { get; set; }

		public ITrl CodeTrl { get; set; }

		public string Version { get; set; }

        internal void Clear()
        {
            throw new Exception("The method or operation is not implemented.");
        }

		/// <summary>
		/// Every handler is detached before the table is emptied, so watch windows stop receiving
		/// updates from the old variables.
		/// </summary>
		internal void ClearVariables()
		{
			lock (variables.SyncRoot)
			{
                foreach (Variable v in variables.Values)
                {
                    v.ClearEvent();
                }

                variables.Clear();
			}
		}
		/// <summary>
		/// Expects a dotted id such as "0.SCHEMA.PROC.V1", which gives "PROC"; an id with fewer
		/// than three parts throws IndexOutOfRangeException.
		/// </summary>
		public static string UnifiedRidObj(string RID)
		// When ID is returned from the service it does not always reflect the values passed in
		// This function takes the RID returned and parses out only the name we had originally sent down
		{
			string[] RID_List = RID.Split('.');
			return RID_List[2];

		}
		/// <summary>
		/// "0.SCHEMA.PROC.V1" gives "V1"; "0.SCHEMA.PROC" gives null.
		/// </summary>
		public static string UnifiedRidVersion(string RID)
		// Returned RID Version could either come out as * V or just V
		// This function handles the fact it might we wrapped that way
		// This function takes the RID returned and parses out only the name we had originally sent down
		{
			string[] RID_List = RID.Split('.');
			if (RID_List.GetLength(0) > 3) { return RID_List[3]; }
			else { return null; }
		}
	
	}
}
