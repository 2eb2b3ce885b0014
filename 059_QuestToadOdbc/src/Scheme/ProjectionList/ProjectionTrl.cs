using Quest.Toad.Db;
using Quest.Toad.Odbc.Scheme.TableList;
using Quest.Toad.Odbc.Trl;
using Quest.Toad.Trl;

namespace Quest.Toad.Odbc.Scheme.ProjectionList
{
	/// <summary>
	/// This class is responsible for returning a list of sibling TRLs for a specified projection. These are exposed in two ways:
	/// 
	/// Firstly, as items in the TreeView to the left.
	/// 
	/// Secondly, as tabs along the top of the editor.
	/// </summary>
	internal sealed class ProjectionTrl : OdbcCachedObjectTrl, ITrlSource, ITrlImages
	{
		public ProjectionTrl(string trl, string projectionName, string owner, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof (ProjectionTrl), trl, projectionName, owner), conn)
		{
		}

		/// <summary>
		/// Children come in this order: the type's tabs that can handle this connection, then the
		/// in-schema lists when this type is the schema type, then the script tab last.
		/// </summary>
		public override TrlCollection GetTrls()
		{
			var tcoll = new TrlCollection();
			var definition = ((OdbcToadConnection) Connection).SchemeDefinition;
			var type = definition.GetType(Parser.Type);

			foreach (var tab in type.TabTrls)
			{
				if (tab.CanHandle(Connection))
				{
					tcoll.Add(tab.BaseTrlImplementation.CreateTrl(Connection, Location, tab));
				}
			}
			// We don't want to do this more then once for each connection. So, only in root.
			// But 'Root' will be created for each new connection.
			if (definition.SchemaType == type)
			{
				// Copy of this node's path with the object cleared, then retargeted to each
				// in-schema type, so every list sits under the same schema.
				var parser = new TrlParser(this);
				parser.DatabaseObject = null;
				foreach (var type1 in definition.Types)
				{
					if (type1.InSchema)
					{
						parser.Type = type1.Id;
						tcoll.Add(type1.BaseTrlImplementation.CreateTrl(Connection, parser.Trl, type1));
					}
				}
			}


			tcoll.Add(new ProjectionSourceTrl(this));

			return tcoll;
		}

		public override string Description
		{
			get { return ("Projection " + Name); }
		}

		public string Owner
		{
			// First extra path segment, or empty when there is none.
			get { return Parser.Extra != null && Parser.Extra.Length > 0 ? Parser.Extra[0] : string.Empty; }
		}

		/// <summary>
		/// The name presented in the tree view
		/// </summary>
		public override string Name
		{
			get { return (Parser.DatabaseObject); }
		}

		public string Source
		{
			// Both properties build a new ProjectionSourceTrl on every read; nothing is cached
			// here.
			get { return (RecreateSource); }
		}

		public string RecreateSource
		{
			get
			{
				var trl = new ProjectionSourceTrl(this);
				return (trl.Source);
			}
		}

		int ITrlImages.ImageIndex
		{
			get
			{
				return (277);
			}
		}

		int ITrlImages.SelectedImageIndex
		{
			get
			{
				return (277);
			}
		}

		int ITrlImages.StateImageIndex { get { return (-1); } }
	}
}
