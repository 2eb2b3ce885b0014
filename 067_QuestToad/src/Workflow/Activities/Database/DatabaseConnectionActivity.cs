/*
 * Holds a connection description and, once Connect runs, the open connection that the activities
 * inside use. Connect must succeed before DatabaseConnection is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using Quest.Toad.Automation;

namespace Quest.Toad.Workflow.Activities.Database
{
	/// <summary>
	/// Holds the database activities that run against one connection.
	/// </summary>
	public class DatabaseConnectionActivity : BaseConnectionActivity
	{
		/// <summary>
		/// Serialized as content, so the description's own properties are written into the markup.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ConnectionDescription ConnectionDescription { get; set; }

		/// <summary>The open connection while the activities run.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Quest.Toad.Db.Connection DatabaseConnection { get; set; }

		/// <summary>Opens the described connection through the connection manager.</summary>
		public void Connect(object sender, EventArgs e)
		{
			// Without a description there is nothing to connect to.
			if (ConnectionDescription == null)
			{
				throw new InvalidOperationException(Quest.Toad.Util.Global.GetString("No connection is selected"));
			}
			Quest.Toad.ConnectionManager.ConnectMediator mediator = Quest.Toad.ConnectionManager.ConnectMediator.CreateInstance(ConnectionDescription.ConnectionTrl);
			// The "as" cast turns a connection of another type into null, which is reported below
			// as not found.
			DatabaseConnection = Quest.Toad.ConnectionManager.ConnectionFacade.GetConnection(mediator) as Quest.Toad.Db.Connection;
			if (DatabaseConnection == null)
			{
				throw new InvalidOperationException(Quest.Toad.Util.Global.GetString("Connection not found: {0}", ConnectionDescription.Description));
			}
		}
	}
}
