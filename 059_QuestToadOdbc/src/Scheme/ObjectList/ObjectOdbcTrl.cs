using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ObjectList
{
	/// <summary>
	/// An object of a definition's object list: its children are the tabs the definition gives the
	/// list's objects (the TRL's Extra part after the owner names the tab).
	/// </summary>
	public class ObjectOdbcTrl : ObjectTrl, ITrlImages, ITrlList
	{
		private readonly ObjectListDefinition _definition;

		public ObjectOdbcTrl(ObjectListDefinition definition, string trl, IConnection conn)
			: base(trl, conn)
		{
			_definition = definition;
			Name = Parser.DatabaseObject;
			Description = Global.GetString("{0} {1}", definition.ObjectDescription ?? definition.Description, Parser.DatabaseObject);
		}

		public ObjectListDefinition Definition
		{
			get { return _definition; }
		}

		public override int ImageIndex
		{
			get { return _definition.ImageIndex; }
		}

		public override TrlCollection GetTrls()
		{
			TrlCollection ret = new TrlCollection();
			string owner = Parser.Extra != null && Parser.Extra.Length > 0 ? Parser.Extra[0] : string.Empty;
			foreach (BaseTrlDefinition tab in _definition.TabTrls)
			{
				if (!tab.CanHandle(Connection) || tab.BaseTrlImplementation == null)
					continue;
				TrlParser parser = new TrlParser(Location);
				parser.Extra = new[] { owner ?? string.Empty, tab.Id };
				ITrl child = tab.BaseTrlImplementation.CreateTrl(Connection, parser.Trl, tab);
				if (child != null)
					ret.Add(child);
			}
			return ret;
		}
	}
}
