/*
 * Represents a stored query, either a view or a procedure, as a node in the object tree. It
 * supplies the node's name, image, sort order and drop statement. Its children are the tabs the
 * scheme definition lists for its type, plus one child list per in-schema type when that type is
 * the schema type.
 */
using System;
using System.Text;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Odbc.Scheme.ColumnList;
using Quest.Toad.Odbc.Scheme.TableList;
using Quest.Toad.Trl;

namespace Quest.Toad.Odbc.Scheme.QueryList
{
	internal sealed class QueryTrl : ObjectTrl, ITrlDrop, ITrlDropOption, ICloneable, ITrlColumnList, ITrl,
		IComparable<QueryTrl>, IComparable
	{
		public QueryTrl(string trl, string queryName, QueryTypeEnum queryType, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof (QueryTrl), trl, queryName, null), conn)
		{
			_type = queryType;
		}

		public override string Description
		{
			get { return ("Query " + Name); }
		}

		public QueryTypeEnum QueryType
		{
			get { return _type; }
		}

		/// <summary>
		/// The name presented in the tree view
		/// </summary>
		public override string Name
		{
			get { return (Parser.DatabaseObject); }
		}

		public object DropOptions
		{
			get { return new TableDropOptions(); }
		}

		public object GenerateSqlDropOptions
		{
			get { return DropOptions; }
		}

		/// <summary>
		/// The drop statement is "DROP VIEW" or "DROP PROCEDURE", by query type, followed by the object name from TrlScheme.
		/// </summary>
		public string GetDropSql(object options)
		{
			var sql = new StringBuilder();
			// For example, a procedure gives "DROP PROCEDURE " followed by TrlScheme's object
			// name, and a nonzero Constraints option is appended after a space.
			sql.Append(_type == QueryTypeEnum.Procedure ? "DROP PROCEDURE " : "DROP VIEW ");
			sql.Append(TrlScheme.ObjectName(this));
			var dropOptions = options as TableDropOptions;
			if (dropOptions != null && dropOptions.Constraints != 0)
			{
				sql.Append(string.Format(" {0}", dropOptions.Constraints));
			}
			return sql.ToString();
		}

		public ITrl[] GetDropExtraTrls(object options)
		{
			return null;
		}

		public object Clone()
		{
			// The copy keeps the location and query type and passes no separate name.
			return new QueryTrl(Location, null, _type, Connection);
		}

		public override int ImageIndex
		{
			get
			{
				if (_type == QueryTypeEnum.View)
				{
					// Views show a composite of two images, while procedures show image 197 alone.
					return CompositeImageManager.CompositeImageIndex(new int[] { 545, 197 });
				}
				return (197);
			}
		}

		public override int SelectedImageIndex
		{
			get { return ImageIndex; }
		}

		public override int StateImageIndex
		{
			get { return (-1); }
		}

		public TrlCollection GetColumnTrls()
		{
			return new ColumnListTrl(Location, Connection).GetTrls();
		}

		public override TrlCollection GetTrls()
		{
			var tcoll = new TrlCollection();
			var definition = ((OdbcToadConnection) Connection).SchemeDefinition;
			var type = definition.GetType(Parser.Type);

			// Only tabs whose CanHandle accepts this connection are added.
			foreach (var tab in type.TabTrls)
			{
				if (tab.CanHandle(Connection))
				{
					tcoll.Add(tab.BaseTrlImplementation.CreateTrl(Connection, Location, tab));
				}
			}
			if (definition.SchemaType == type)
			{
				// The parser copy has its object cleared and its type set for each in-schema type,
				// so every child list is created at this node's schema level.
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
			return tcoll;
		}

		public int CompareTo(QueryTrl other)
		{
			return Name.CompareTo(other.Name);
		}

		public int CompareTo(object obj)
		{
			// The cast throws an InvalidCastException when obj is not a QueryTrl.
			var other = (QueryTrl) obj;
			return Name.CompareTo(other.Name);
		}

		public enum QueryTypeEnum
		{
			View = 0,
			Procedure = 1,
		}

		private readonly QueryTypeEnum _type;
	}
}
