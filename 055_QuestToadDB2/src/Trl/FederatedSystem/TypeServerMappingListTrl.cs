/*
 * Lists the type mappings defined for one federated server, as a child of a server node. The main
 * constructor binds the server name to the query's ?, and hooks up the grid control, the
 * row-to-node factory and the caption handler. Opening a row goes through CreateTypeMappingTrl to
 * a TypeMappingTrl. Init must run first, since both constructors copy the static query object.
 */
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.FederatedSystem
{
    internal sealed class TypeServerMappingListTrl: ShowListTrl, ITrlType, ITrlShowExtended, ITrlShow, ITrlHelpTopic, ITrlImages
    {
        /// <summary>
        /// Uses the same column list as the all-mappings query, but filters by SERVERNAME, so only
        /// the chosen server's mappings come back.
        /// </summary>
        private static string strTypeMapping = @"SELECT TYPE_MAPPING, MAPPINGDIRECTION, TYPESCHEMA, TYPENAME, DEFINER, LENGTH, SCALE, LOWER_LEN, " +
            "UPPER_LEN, LOWER_SCALE, UPPER_SCALE, S_OPR_P, BIT_DATA, REMOTE_TYPESCHEMA, REMOTE_TYPENAME, REMOTE_META_TYPE, REMOTE_LOWER_LEN, " +
            "REMOTE_UPPER_LEN, REMOTE_LOWER_SCALE, REMOTE_UPPER_SCALE, REMOTE_S_OPR_P, REMOTE_BIT_DATA, USER_DEFINED, REMARKS " +
            @"FROM SYSCAT.TYPEMAPPINGS WHERE SERVERNAME = ? FOR FETCH ONLY WITH UR";
        private static Sql sqlTypeMapping;
        public static void Init()
        {
            sqlTypeMapping = new Sql(typeof(TypeServerMappingListTrl), "TypeMappings", "Type Mappings", strTypeMapping, "DB2", "8.1");
        }
        private readonly int imageIndex;
        public TypeServerMappingListTrl(string trl, IConnection conn) : base(trl, conn)
        {
            Sql = sqlTypeMapping;
            Name = DB2Captions.TypeMappings;
            TrlParser typemappingParser = new TrlParser(trl);
            // Mirrors ServerTrl.Description: a second Extra entry, when present, names the server;
            // otherwise DatabaseObject does. This expects Extra to be non-null.
            if (typemappingParser.Extra.Length > 1)
            {
                Parameters = new object[] { typemappingParser.Extra[1] };
            }
            else
            {
                Parameters = new object[] { typemappingParser.DatabaseObject };
            }
            ShowCallback = SimpleGridViewControl.CreateControl;
            // Both handlers are static, so they depend only on the sender or row they receive, not
            // on instance state.
            CreateTrlCallback += CreateTypeMappingTrl;
            QueryDone += TypeMappingQueryDone;
            imageIndex = 625;
        }
        /// <summary>
        /// This overload sets only the query and the icon. It leaves Name, Parameters, and the
        /// grid, row and caption handlers unset.
        /// </summary>
        public TypeServerMappingListTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn)
        {
            Sql = sqlTypeMapping;
            imageIndex = 625;
        }
        public static ITrl CreateTypeMappingTrl(ITrl parent, FastRow row)
        {
            // Starts from the parent's parser and rewrites its type and object, so the child URI
            // keeps whatever else the parent's parser held.
            TrlParser typemappingParser = new TrlParser(parent);
            typemappingParser.Type = "TYPEMAPPING";
            // Trims trailing blanks from the catalog value, so the child URI and the later DROP
            // statement use the bare name.
            typemappingParser.DatabaseObject = row["TYPE_MAPPING"].ToString().TrimEnd();
            // Clearing Extra keeps the server entry from the parent URI out of the mapping's URI.
            typemappingParser.Extra = null;
            ITrl trl = new TypeMappingTrl(typemappingParser.ToString(), parent.Connection);
            return trl;
        }
        public static void TypeMappingQueryDone(object sender, System.EventArgs e)
        {
            FastTable table = TrlUtil.GetDataTable(sender);
            if (table == null) return;
            // Column names match the query exactly. TYPE_MAPPING is shown as MappingName here.
            TrlUtil.SetColumnCaption(table, "TYPE_MAPPING", DB2Captions.MappingName);
            TrlUtil.SetColumnCaption(table, "MAPPINGDIRECTION", DB2Captions.Direction);
            TrlUtil.SetColumnCaption(table, "TYPESCHEMA", DB2Captions.LocalTypeSchema);
            TrlUtil.SetColumnCaption(table, "TYPENAME", DB2Captions.LocalTypeName);
            TrlUtil.SetColumnCaption(table, "DEFINER", DB2Captions.Owner);
            TrlUtil.SetColumnCaption(table, "LENGTH", DB2Captions.Length);
            TrlUtil.SetColumnCaption(table, "SCALE", DB2Captions.Scale);
            TrlUtil.SetColumnCaption(table, "LOWER_LEN", DB2Captions.MinimumLength);
            TrlUtil.SetColumnCaption(table, "UPPER_LEN", DB2Captions.MaximumLength);
            TrlUtil.SetColumnCaption(table, "LOWER_SCALE", DB2Captions.MinimumScale);
            TrlUtil.SetColumnCaption(table, "UPPER_SCALE", DB2Captions.MaximumScale);
            TrlUtil.SetColumnCaption(table, "S_OPR_P", DB2Captions.ScalePrecisionRelationship);
            TrlUtil.SetColumnCaption(table, "BIT_DATA", DB2Captions.ForBitData);
            TrlUtil.SetColumnCaption(table, "REMOTE_TYPESCHEMA", DB2Captions.RemoteTypeSchema);
            TrlUtil.SetColumnCaption(table, "REMOTE_TYPENAME", DB2Captions.RemoteTypeName);
            TrlUtil.SetColumnCaption(table, "REMOTE_META_TYPE", DB2Captions.RemoteMetaType);
            TrlUtil.SetColumnCaption(table, "REMOTE_LOWER_LEN", DB2Captions.RemoteMinimumLength);
            TrlUtil.SetColumnCaption(table, "REMOTE_UPPER_LEN", DB2Captions.RemoteMaximumLength);
            TrlUtil.SetColumnCaption(table, "REMOTE_LOWER_SCALE", DB2Captions.RemoteMinimumScale);
            TrlUtil.SetColumnCaption(table, "REMOTE_UPPER_SCALE", DB2Captions.RemoteMaximumScale);
            TrlUtil.SetColumnCaption(table, "REMOTE_S_OPR_P", DB2Captions.RemoteScalePrecisionRelationship);
            TrlUtil.SetColumnCaption(table, "REMOTE_BIT_DATA", DB2Captions.RemoteForBitData);
            TrlUtil.SetColumnCaption(table, "USER_DEFINED", DB2Captions.UserDefined);
            TrlUtil.SetColumnCaption(table, "REMARKS", DB2Captions.Comment);
        }
        public int ImageIndex
        {
            get { return imageIndex; }
        }

        public int SelectedImageIndex
        {
            get { return imageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        public bool InSchema
        {
            get { return false; }
        }

        public string ParentDescription
        {
            get { return WrapperListTrl.FederatedFolder; }
        }
        public string SubFolder
        {
            get { return null; }
        }
    }
}
