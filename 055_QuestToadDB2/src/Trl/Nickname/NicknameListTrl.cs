/*
 * Lists DB2 nicknames, meaning tables that carry SERVER, REMOTE_SCHEMA or REMOTE_TABLE options,
 * either for one schema or for all schemas. Init registers a per-schema query and an all-schemas
 * query, each in an 8.1 and a 9.1 form. The constructor picks one of them according to whether the
 * location names a schema. CreateTrl turns each result row into a NicknameTrl whose location
 * depends on that same choice. Loaded data is wrapped in a FilterLiveCache, and on "DB2"
 * connections filtering uses the LUW nickname filter info.
 */
namespace Quest.Toad.DB2.Trl.Nickname
{
    using System;
    using Quest.FastData;
    using Quest.Toad;
    using Quest.Toad.Cache;
    using Quest.Toad.Db;
    using Quest.Toad.DB2;
    using Quest.Toad.DB2.Common;
    using Quest.Toad.DB2.Filter;
    using Quest.Toad.Trl;
    using Quest.Toad.Util;

    public sealed class NicknameListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlHelpTopic, ITrlListSource, ITrlHasColumnList, ITrlTypeExtended, ITrlType
    {
        #region --Sql--
        
        /// <summary>
        /// The inner query folds up to three option rows per nickname into one row. Each max(case
        /// ...) yields the setting for its own option and '' for the others, so max keeps the
        /// setting. For example, rows SERVER=S1, REMOTE_SCHEMA=RS and REMOTE_TABLE=RT become one
        /// row S1, RS, RT. The left join keeps nicknames whose server has no syscat.servers row,
        /// with null server columns. This form binds one schema marker.
        /// </summary>
        private const string strNicknames81 =
		   @"select {{Count(Start)}} NICKNAMES.*, 
          s.WRAPNAME,
          s.SERVERNAME,
          s.SERVERTYPE,
          s.SERVERVERSION,
          s.REMARKS  as SERVER_REMARKS {{Count(End)}}
        from 
          (select 
            SYSIBM.RTRIM(t.tabschema) TABSCHEMA, 
            SYSIBM.RTRIM(t.tabname) TABNAME,
            SYSIBM.RTRIM(t.definer) OWNER, 
            max(	
            case o.option 
              when 'SERVER' then sysibm.varchar(o.setting , 129)
              else '' 
            end) as SERVER, 
            max(
            case o.option 
              when 'REMOTE_SCHEMA' then sysibm.varchar(o.setting , 129)
              else '' 
            end) as REMOTE_SCHEMA, 
            max(
            case o.option 
              when 'REMOTE_TABLE' then sysibm.varchar(o.setting , 129)
              else '' 
            end) as REMOTE_TABLE, 
            t.create_time,
            t.REMARKS,
            t.DEFINER
          from syscat.taboptions o, syscat.tables t 
          where 
            o.option in ('SERVER','REMOTE_SCHEMA','REMOTE_TABLE') 
                        and o.tabschema = ?
            and o.tabschema = t.tabschema 
            and o.tabname = t.tabname 
            {{Filter}}
          group by 
            t.tabschema, t.tabname, t.create_time, t.REMARKS, t.DEFINER
          order by t.tabschema, t.tabname ) NICKNAMES 
          left join syscat.servers s
          on ( NICKNAMES.Server = s.SERVERNAME)
        FOR FETCH ONLY with UR";
        /// <summary>
        /// Same as the per-schema 8.1 query but without the tabschema marker, so it takes no
        /// parameters and returns every schema.
        /// </summary>
        private const string strNicknamesAll81 =
           @"select {{Count(Start)}} NICKNAMES.*, 
          s.WRAPNAME,
          s.SERVERNAME,
          s.SERVERTYPE,
          s.SERVERVERSION,
          s.REMARKS  as SERVER_REMARKS {{Count(End)}}
        from 
          (select 
            SYSIBM.RTRIM(t.tabschema) TABSCHEMA, 
            SYSIBM.RTRIM(t.tabname) TABNAME,
            SYSIBM.RTRIM(t.definer) OWNER, 
            max(	
            case o.option 
              when 'SERVER' then sysibm.varchar(o.setting , 129)
              else '' 
            end) as SERVER, 
            max(
            case o.option 
              when 'REMOTE_SCHEMA' then sysibm.varchar(o.setting , 129)
              else '' 
            end) as REMOTE_SCHEMA, 
            max(
            case o.option 
              when 'REMOTE_TABLE' then sysibm.varchar(o.setting , 129)
              else '' 
            end) as REMOTE_TABLE, 
            t.create_time,
            t.REMARKS,
            t.DEFINER
          from syscat.taboptions o, syscat.tables t 
          where 
            o.option in ('SERVER','REMOTE_SCHEMA','REMOTE_TABLE') 
            and o.tabschema = t.tabschema 
            and o.tabname = t.tabname 
            {{Filter}}
          group by 
            t.tabschema, t.tabname, t.create_time, t.REMARKS, t.DEFINER
          order by t.tabschema, t.tabname ) NICKNAMES 
          left join syscat.servers s
          on ( NICKNAMES.Server = s.SERVERNAME)
        FOR FETCH ONLY with UR";
        /// <summary>
        /// The 9.1 form takes OWNER from t.owner rather than t.definer, and groups by it. It still
        /// binds one schema marker.
        /// </summary>
        private const string strNicknames91 =
@"select {{Count(Start)}} NICKNAMES.*, 
          s.WRAPNAME,
          s.SERVERNAME,
          s.SERVERTYPE,
          s.SERVERVERSION,
          s.REMARKS  as SERVER_REMARKS  {{Count(End)}}
        from 
          (select 
            SYSIBM.RTRIM(t.tabschema) TABSCHEMA, 
            SYSIBM.RTRIM(t.tabname) TABNAME,
            SYSIBM.RTRIM(t.owner) OWNER, 
            max(	
            case o.option 
              when 'SERVER' then sysibm.varchar(o.setting , 129)
              else '' 
            end) as SERVER, 
            max(
            case o.option 
              when 'REMOTE_SCHEMA' then sysibm.varchar(o.setting , 129)
              else '' 
            end) as REMOTE_SCHEMA, 
            max(
            case o.option 
              when 'REMOTE_TABLE' then sysibm.varchar(o.setting , 129)
              else '' 
            end) as REMOTE_TABLE, 
            t.create_time,
            t.REMARKS,
            t.OWNER
          from syscat.taboptions o, syscat.tables t 
          where 
            o.option in ('SERVER','REMOTE_SCHEMA','REMOTE_TABLE') 
                        and o.tabschema = ? 
            and o.tabschema = t.tabschema 
            and o.tabname = t.tabname 
            {{Filter}}
          group by 
            t.tabschema, t.tabname, t.create_time, t.REMARKS, t.OWNER
          order by t.tabschema, t.tabname ) NICKNAMES 
          left join syscat.servers s
          on ( NICKNAMES.Server = s.SERVERNAME)
        FOR FETCH ONLY with UR";
        /// <summary>
        /// The 9.1 all-schemas form, using t.owner and binding no markers.
        /// </summary>
        private const string strNicknamesAll91 =
@"select {{Count(Start)}} NICKNAMES.*, 
          s.WRAPNAME,
          s.SERVERNAME,
          s.SERVERTYPE,
          s.SERVERVERSION,
          s.REMARKS  as SERVER_REMARKS  {{Count(End)}}
        from 
          (select 
            SYSIBM.RTRIM(t.tabschema) TABSCHEMA, 
            SYSIBM.RTRIM(t.tabname) TABNAME,
            SYSIBM.RTRIM(t.owner) OWNER, 
            max(	
            case o.option 
              when 'SERVER' then sysibm.varchar(o.setting , 129)
              else '' 
            end) as SERVER, 
            max(
            case o.option 
              when 'REMOTE_SCHEMA' then sysibm.varchar(o.setting , 129)
              else '' 
            end) as REMOTE_SCHEMA, 
            max(
            case o.option 
              when 'REMOTE_TABLE' then sysibm.varchar(o.setting , 129)
              else '' 
            end) as REMOTE_TABLE, 
            t.create_time,
            t.REMARKS,
            t.OWNER
          from syscat.taboptions o, syscat.tables t 
          where 
            o.option in ('SERVER','REMOTE_SCHEMA','REMOTE_TABLE') 
            and o.tabschema = t.tabschema 
            and o.tabname = t.tabname 
            {{Filter}}
          group by 
            t.tabschema, t.tabname, t.create_time, t.REMARKS, t.OWNER
          order by t.tabschema, t.tabname ) NICKNAMES 
          left join syscat.servers s
          on ( NICKNAMES.Server = s.SERVERNAME)
        FOR FETCH ONLY with UR";
        
        /// <summary>
        /// Both are created by Init and hold the 8.1 text, with a 9.1 variant added.
        /// </summary>
        private static Sql sqlNicknames;
		private static Sql sqlNicknamesAll;

        #endregion

        public NicknameListTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn)
        {
            // The test uses the base class's Parser, while the value bound comes from the parser
            // argument. With no schema, Parameters is left unset, which matches the markerless
            // all-schemas query.
            if (this.Parser.Schema != null)
			{
				this.Parameters = new object[] { parser.Schema };
				this.Sql = sqlNicknames;
				this.Description = Global.GetString("{0} {1}", GlobalString.Nicknames, parser.Schema);
			}
			else
			{
				this.Sql = sqlNicknamesAll;
				this.Description = Global.GetString("{0}", GlobalString.Nicknames);
			}
        }

        public NicknameListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
        { }

        public static void Init()
        {
            // Each query is registered for DB2 8.1 and then given a 9.1 variant with Add.
            sqlNicknames = new Sql(typeof(NicknameListTrl), "ShowNicknames", "Nicknames", strNicknames81, "DB2", "8.1");
            sqlNicknames.Add(strNicknames91, "DB2", "9.1");

			sqlNicknamesAll = new Sql(typeof(NicknameListTrl), "ShowNicknamesAll", "Nicknames for all schemas", strNicknamesAll81, "DB2", "8.1");
			sqlNicknamesAll.Add(strNicknamesAll91, "DB2", "9.1");
        }

        protected override ITrl CreateTrl(FastRow row)
        {
			// Row positions 0 and 1 are TABSCHEMA and TABNAME because NICKNAMES.* lists them
			// first. For all schemas, location L with row APP, NK1 gives L/APP/NK1 and the child
			// shows its schema. For one schema, the same row gives L/NK1.
			if (this.Parser.Schema == null)
			{
				NicknameTrl nicknameTrl = new NicknameTrl(this.Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()) + "/" + TrlParser.Encode(row[1].ToString().TrimEnd()), this.Connection);
				nicknameTrl.ShowSchema = true;
				return nicknameTrl;
			}
			else
			{
				return new NicknameTrl(this.Location + "/" + TrlParser.Encode(row[1].ToString().TrimEnd()), this.Connection);
			}
        }

        public override string Name
        {
            get
            {
                // The name is always the plain Nicknames string, whichever schema is listed.
                return GlobalString.Nicknames;
            }
        }

        #region ITrlImages Members

		public int ImageIndex
		{
			get
			{
				return 623;
			}
		}

		public int SelectedImageIndex
        {
			get
			{
				// The selected image is the same as the normal image.
				return ImageIndex;
			}
        }

        public int StateImageIndex
        {
            get
            {
                return -1;
            }
        }
        #endregion

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get
            {
                return "57";
            }
        }

        public string HelpFile
        {
            get
            {
                return "TS90.chm";
            }
        }

        #endregion
       
        public override Type FilterInfoType
        {
            get
            {
                // Only connections whose type is exactly "DB2" use the LUW nickname filter; other
                // types fall back to the base filter info.
                if (this.Connection.Type == "DB2")
                {
                    return typeof(NicknameFilterInfoLUW);
                }
                return base.FilterInfoType;
            }
        }

        protected override object EncapsulateData(object data)
        {
            // Loaded data is handed out wrapped in a FilterLiveCache bound to this list, not as
            // the raw result.
            return new FilterLiveCache(this, data);
        }


        #region ITrlListSource Members

        public bool Sources
        {
            get { return true; }
        }

        #endregion

        #region ITrlType Members

        public string Caption
        {
            get
            {
                // Returns Name, so the caption never includes the schema, unlike Description.
                return this.Name;
            }
        }
        #endregion

        #region ITrlTypeExtended Members

        public string DeeperTrlLocation
        {
            get
            {
                return null;
            }
        }

        public bool HasColumnList
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns true for every schema argument, including null.
        /// </summary>
        public bool AvailableInSchema(string schema)
        {
            return true;
        }

        public bool SupportsAllSchemas
        {
            get
            {
                return true;
            }
        }

        public bool InSchema
        {
            get
            {
                return true;
            }
        }

        public string ParentDescription
        {
            get
            {
                return null;
            }
        }

        public string SubFolder
        {
            get
            {
                return null;
            }
        }

        public bool SupportsColumnCategories
        {
            get
            {
                return false;
            }
        }
        #endregion
    }
}
