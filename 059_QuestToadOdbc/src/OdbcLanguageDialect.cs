/*
 * Adapts code-insight name and owner handling to ODBC connections. Names are unquoted through the
 * connection's scheme, and owner TRLs are built from the unquoted schema. TABLE includes are
 * widened to also cover synonyms, and column data is produced only for Netezza connections or
 * under unit testing. Default owners for Netezza 7.0.3 and later are looked up once per location
 * and schema and kept in a static cache.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Quest.Toad.CodeInsight;
using Quest.Toad.Db;
using Quest.Toad.Odbc;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc
{
	public class OdbcLanguageDialect : LanguageDialect
	{
        public OdbcLanguageDialect(XmlDocument doc)
            : base(true, doc) {}

        protected override string UnquotedName(IConnection connection, string s)
        {
            NativeOdbc.NativeOdbcConnection conn = (NativeOdbc.NativeOdbcConnection)connection.Db(ConnectionType.Default);

            try
            {
                return connection.Scheme.Unquote(connection, s, true);
            }
            finally
            {
                // Release runs in finally, so the connection taken from Db is handed back even
                // when Unquote throws.
                connection.Release(conn);
            }
        }

		public override string GetOwner(ITrl trl)
		{
			// The owner is the first Extra element of the parsed TRL, and null is returned when
			// Extra is null or empty.
			if( trl.Parser.Extra != null && trl.Parser.Extra.Length >= 1 )
				return trl.Parser.Extra[0];

			return null;
		}

		public override ITrl OwnerTrl(IConnection connection, string schema)
		{
			if( !connection.Capabilities.HasOwner )
				return null;

			// The resulting TRL is TypeTrl followed by "USER/" and the schema, which is unquoted
			// first and then encoded by TrlParser.
			return Quest.Toad.Trl.TrlScheme.CreateTrl(connection.TypeTrl + "USER/" + TrlParser.Encode(UnquotedName(connection, schema))
				, connection);
		}

        protected override List<IncludeInsight> ProcessInclude(IncludeInsight include)
        {
            // A TABLE object include expands to two includes, the original plus a SYNONYM copy, so
            // synonyms are searched as well. Every other include goes to the base handling.
            if (include.Type == IncludeTypeEnum.Object &&
              include.Name == "TABLE"
              )
            {
                List<IncludeInsight> l = new List<IncludeInsight>();
                l.Add(include);
                l.Add(new IncludeInsight(include, "SYNONYM"));
                return l;
            }
            return base.ProcessInclude(include);
        }

		/// <summary>
		/// Encapsulated ODBC check to determine if this connection is capable of getting object columns
		/// </summary>
		/// <param name="objectTrl"></param>
		/// <param name="columnTrl"></param>
		/// <param name="numberRowsForReading"></param>
		/// <returns></returns>
		public override List<IInsightItem> GenerateColumnData(ITrl objectTrl, ITrl columnTrl, int numberRowsForReading)
		{
			if(Global.UnitTesting == true)
			{
				return base.GenerateColumnData(objectTrl, columnTrl, numberRowsForReading);
			}

			// Non-Netezza connections get an empty list rather than null, so callers see no
			// columns without a null check.
			List<IInsightItem> items = new List<IInsightItem>();
			if (objectTrl.Connection is OdbcToadConnection && (objectTrl.Connection as OdbcToadConnection).IsNetezza)
			{
				items = base.GenerateColumnData(objectTrl, columnTrl, numberRowsForReading);
			}
			return items;

		}

	   /// <summary>
		/// Gets default owner for Netezza connections of version 7.0.3 and later
		/// </summary>
		/// <returns></returns>
	   static Dictionary<string,List<string>>_defaultOwnerCache = new Dictionary<string, List<string>>();
		protected override List<string> GetDefaultOwner(IConnection connection, string schema)
		{
			if (connection is IOdbcDbType &&  //And if we are connected to Netezza, using ODBC
				((IOdbcDbType)connection).OdbcDBType.IndexOf("Netezza", StringComparison.InvariantCultureIgnoreCase) >= 0 &&
				connection.Version >= new DatabaseVersion("7.0.3"))
			{
				// The key joins the location and the schema, and a null schema counts as empty, so
				// null and "" share one entry. The cache is static and is never cleared here, so
				// entries last for the life of the process.
				string key = connection.TypeTrl.Location+ (schema??string.Empty);
				if (_defaultOwnerCache.ContainsKey(key))
				{
					return _defaultOwnerCache[key];
				}
				NativeOdbc.NativeOdbcConnection conn = connection.Db(ConnectionType.Default) as NativeOdbc.NativeOdbcConnection;
				// When Db returns no native connection, nothing is cached and the base default
				// owner is returned.
				if (conn != null)
				{
					List<string> owners = new List<string>();
					try
					{
						owners.Add(conn.GetDefaultOwner(schema));
					}
					catch
					{
						// If the driver lookup throws, the connect user name becomes the owner.
						// This fallback is cached too, so the lookup is not retried for that key.
						owners.Add(connection.ConnectOptions.UserName);
					}
					finally
					{
						connection.Release(conn);
					}
					_defaultOwnerCache.Add(key, owners);
					return owners;
				}
			}
			return base.GetDefaultOwner(connection, schema);
		}

	}
}
