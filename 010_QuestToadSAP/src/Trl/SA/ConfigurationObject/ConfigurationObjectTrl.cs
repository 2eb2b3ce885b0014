/*
 * Represents one full-text configuration object. Init registers the query that reads its settings,
 * with the same text for IQ from 15.0.0 and SQLAnywhere from 9.0.0. GetTrls puts the
 * text-configuration tab first. GetTrlSource rebuilds the create script from the matching row of
 * ConfigurationObjectListTrl, and GetDropSql builds the drop script. Clone reuses the same data
 * object.
 */
using System;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.ConfigurationObject
{
	public sealed class ConfigurationObjectTrl : BaseDatabaseObjectWithSourceTrl, ICloneable, ITrlDrop, ISupportScheduleJob
	{
		/// <summary>
		/// The query takes two placeholders, the configuration name first and then the owner name.
		/// </summary>
		public static readonly Sql SqlTextConfigurationObjectInfo = new Sql(typeof(ConfigurationObjectTrl), "SqlTextConfigurationObjectInfo",
			"Query text configuration object information");

		private ConfigurationObjectData configurationObjectData;

		public ConfigurationObjectTrl(string database, string name, string owner, object data, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(ConfigurationObjectTrl), database, name, owner, null, null, data, conn), conn)
		{
			// A non-null data object of another type throws InvalidCastException here.
			configurationObjectData = (ConfigurationObjectData)data;
		}

		public ConfigurationObjectData ConfigurationObjectData { get { return configurationObjectData; } }

		public override string Description
		{
			get { return Global.GetString("Configuration Object - ") + Parser.DatabaseObject; }
		}

		public override TrlCollection GetTrls()
		{
			TrlCollection arr = base.GetTrls();

			// The tab is inserted at index 0, so it comes before every node from the base class.
			arr.Insert(0, Tabs.TextConfigurationObjectTab.CreateTrl(this, Connection));

			return arr;
		}

		public static void Init()
		{

			StringBuilder builder = new StringBuilder();
			builder.AppendLine("SELECT  ");
			builder.AppendLine("C.object_id, C.creator, C.text_config_name, U.user_name,  ");
			// A term_breaker of 0 is shown as GENERIC and any other value as NGRAM. The collation
			// column reports the database's char or nchar collation, chosen by C.collation.
			builder.AppendLine("case C.term_breaker when 0 then 'GENERIC' else 'NGRAM' end as term_breaker,  ");
			builder.AppendLine("C.min_term_length, C.max_term_length, C.external_term_breaker, C.prefilter, ");
			builder.AppendLine("case C.collation when 'char_collation' then DB_PROPERTY('Collation') else DB_PROPERTY('NcharCollation') end as collation, ");
			builder.AppendLine("C.char_stoplist, C.nchar_stoplist, R.remarks   ");
			builder.AppendLine("FROM SYS.SYSTEXTCONFIG C JOIN SYS.SYSUSER U ON U.user_id = C.creator  ");
			builder.AppendLine("LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = C.object_id   ");
			builder.AppendLine("where C.text_config_name = {{StringQuote(?)}} and user_name = {{StringQuote(?)}} ");
			builder.AppendLine("ORDER BY C.text_config_name, U.user_name; ");
			SqlTextConfigurationObjectInfo.Add(builder.ToString(), "IQ", "15.0.0");

			// The text is identical to the IQ one, but it is registered for SQLAnywhere from
			// version 9.0.0.
			builder = new StringBuilder();
			builder.AppendLine("SELECT  ");
			builder.AppendLine("C.object_id, C.creator, C.text_config_name, U.user_name,  ");
			builder.AppendLine("case C.term_breaker when 0 then 'GENERIC' else 'NGRAM' end as term_breaker,  ");
			builder.AppendLine("C.min_term_length, C.max_term_length, C.external_term_breaker, C.prefilter, ");
			builder.AppendLine("case C.collation when 'char_collation' then DB_PROPERTY('Collation') else DB_PROPERTY('NcharCollation') end as collation, ");
			builder.AppendLine("C.char_stoplist, C.nchar_stoplist, R.remarks   ");
			builder.AppendLine("FROM SYS.SYSTEXTCONFIG C JOIN SYS.SYSUSER U ON U.user_id = C.creator  ");
			builder.AppendLine("LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = C.object_id   ");
			builder.AppendLine("where C.text_config_name = {{StringQuote(?)}} and user_name = {{StringQuote(?)}} ");
			builder.AppendLine("ORDER BY C.text_config_name, U.user_name; ");
			SqlTextConfigurationObjectInfo.Add(builder.ToString(), "SQLAnywhere", "9.0.0");
		}

		public override int ImageIndex { get { return 88; } }

		public object Clone()
		{
			// The clone passes this node's schema, name and first extra value, and shares the same
			// ConfigurationObjectData instance.
			return new ConfigurationObjectTrl(Parser.Schema, Name, Parser.Extra[0].ToString(), ConfigurationObjectData, Connection);
		}

		protected override string GetTrlSource()
		{
			ConfigurationObjectListTrl trl = new ConfigurationObjectListTrl(Parser.DatabaseObject, Connection);

			FastData.FastTable table = (FastData.FastTable)trl.Data;
			// The match is on name only, so with the same name under two owners the first row
			// wins. With no match, found is null and the reads below throw.
			FastData.FastRow found = table.FindFirstRow("text_config_name", Name);

			SASqlBuilder builder = new SASqlBuilder(Connection) { Batch = true };

			string configurationObjectName = Name;
			string owner = ConfigurationObjectData.ConfigurationObjectOwner;
			string term_collation = found["collation"].ToString();
			string term_breaker = found["term_breaker"].ToString();
			int term_length_min = 0;
			int term_length_max = 0;
			// A cell that does not parse leaves the length at 0.
			int.TryParse(found["min_term_length"].ToString(), out term_length_min);
			int.TryParse(found["max_term_length"].ToString(), out term_length_max);

			builder.CreateTextConfigurationObject(configurationObjectName, owner, term_collation, term_breaker, term_length_min, term_length_max);

			return builder.ToString();
		}

		public bool IsSupportScheduleJob()
		{
			return true;
		}

		public string GetDropSql(object options)
		{
			// The builder uses Global.CurrentConnection, not this node's Connection. The owner
			// comes from Parser.Extra[0].
			SASqlBuilder drop = new SASqlBuilder(Global.CurrentConnection) { Batch = true };
			drop.DropTextConfigurationObject(Name, Parser.Extra[0]);

			return drop.ToString();
		}

		public ITrl[] GetDropExtraTrls(object options)
		{
			return null;
		}
	}
}
