namespace Quest.Toad.SAP.Trl.ASE.ServerRole
{
	using System.Text;
	using Quest.Toad.SAP.SQL;
	using Quest.Toad.Controls;
	using Quest.Toad.Exceptions;
	using Quest.Toad.Db;
	using Quest.Toad.Trl;
	using Quest.Toad.SAP.Trl.Base;
	using Quest.Toad.SAP.Trl.ASE.Tabs;
	using Quest.Toad.SAP.Dov.ASE.ServerRole;

	/// <summary>
	/// Trl that wraps a serverRole.
	/// </summary>
	public sealed class ServerRoleTrl : BaseDatabaseObjectWithSourceTrl, System.ICloneable, ITrlDrop
	{
		/// <summary>
		/// Kept apart from the parser string so Name and Clone always return the exact name the
		/// node was built with.
		/// </summary>
		private readonly string _serverRoleName;

		/// <summary>
		/// Constructs a new instance of ServerRoleTrl
		/// </summary>
		/// <remarks>Retrieves the server role information. Note the parameter list for this function is required by the CreateNewStringTrl function.</remarks>
		/// <param name="conn">The database connection to use</param>
		/// <param name="serverRoleName">The name of the server role</param>
		/// <param name="serverRoleData">The data of the server role</param>
		public ServerRoleTrl(IConnection conn, string serverRoleName, object serverRoleData)
			: base(TrlStrings.CreateNewStringTrl(typeof(ServerRoleTrl), serverRoleName, null, null, serverRoleData, conn), conn)
		{
			_serverRoleName = serverRoleName;
			// Locked starts false; list and clone code set it afterwards through the object
			// initializer.
			Locked = false;
		}

		public string ServerRoleName
		{
			get { return _serverRoleName; }
		}

		#region BaseTrl overrides

		public override string Description
		{
			get { return Name; }
		}

		public override string Name
		{
			get { return ServerRoleName; }
			// The setter ignores its value, so a node is never renamed in place.
			set { }
		}

		public bool Locked { get; set; }

		public bool HasPassword { get; set; }

		public override TrlCollection GetTrls()
		{
			// Tabs appear in the order they are added: info, members, permissions, then script.
			TrlCollection trls = new TrlCollection();
			trls.Add(ServerRoleInfoTab.CreateTrl(this, Connection));
			trls.Add(ServerRoleMembersTab.CreateTrl(this, Connection));
			trls.Add(PermissionInfoTab.CreateTrl(this, Connection));
			trls.Add(ServerRoleScriptViewControl.CreateTrl(this, Connection));
			return trls;
		}

		protected override string GetTrlSource()
		{
			StringBuilder buffer = new StringBuilder();

			// Only the create statement is produced; password and lock state are not scripted, and
			// Name goes in without quoting.
			buffer.Append(string.Format("create role {0} ", Name));

			return buffer.ToString();
		}

		#endregion BaseTrl overrides

		#region ITrlParent Members

		public override bool InSchema { get { return false; } }
		public override string ParentDescription { get { return null; } }

		public override string SubFolder { get { return null; } }

		#endregion ITrlParent Members

		#region ITrlImages Members
		public override int ImageIndex
		{
			get
			{
				if (Locked)
				{
					//Locked server role image
					return CompositeImageManager.CompositeImageIndex(new int[] { 718, 104 });
				}

				return 104;
			}
		}

		public override int SelectedImageIndex { get { return ImageIndex; } }
		public override int StateImageIndex { get { return -1; } }

		#endregion ITrlImages Members

		#region ICloneable Members

		/// <summary>
		/// Returns a new server role trl with the same name and state.
		/// </summary>
		/// <returns>A copy of this trl.</returns>
		public object Clone()
		{
			// The row data is passed as null, so only the name, lock flag and password flag carry
			// over to the copy.
			return new ServerRoleTrl(Connection, _serverRoleName, null) { Locked = Locked, HasPassword = HasPassword };
		}

		#endregion ICloneable Members

		#region ITrlDrop Members

		public string GetDropSql(object options)
		{
			AseSqlBuilder builder = new AseSqlBuilder(Connection);
			// Batch is turned off so the drop SQL is built without batch separators.
			builder.Batch = false;
			builder.DropRole(Name);

			return builder.ToString();
		}

		public ITrl[] GetDropExtraTrls(object options)
		{
			return null;
		}

		#endregion
	}
}
