using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities.Database
{
	/// <summary>
	/// The connection an activity uses, as the connection manager names it: the node path of its
	/// group, its name and its connection TRL.
	/// </summary>
	[Serializable]
	public class ConnectionDescription
	{
		public ConnectionDescription()
		{
		}

		public ConnectionDescription(string nodePath, string name, string connectionTrl)
		{
			NodePath = nodePath;
			Name = name;
			ConnectionTrl = connectionTrl;
		}

		public string NodePath { get; set; }

		public string Name { get; set; }

		public string ConnectionTrl { get; set; }

		public string Description
		{
			get { return string.IsNullOrEmpty(NodePath) ? Name : NodePath; }
		}

		/// <summary>The connection manager's node of the described connection, or null.</summary>
		public Quest.Toad.Grouping.Node GetNode(ConnectionDescription description)
		{
			return description == null ? null : Quest.Toad.Grouping.Node.FindByPath(description.NodePath);
		}

		public override string ToString()
		{
			return Description ?? string.Empty;
		}
	}
}
