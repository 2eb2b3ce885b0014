/*
 * Shows the property sheet for one type mapping. The query selects the full catalog row for the
 * mapping named by the URI's DatabaseObject, adding the wrapper and server columns that the list
 * queries leave out. GetControl hands back a property view control bound to this node, and
 * SetColumnCaptions relabels every selected column. Init must run before construction so Sql is
 * not null.
 */
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.FederatedSystem
{
    internal sealed class TypeMappingPropertyTrl: DB2BaseSqlTrl, ITrlHelpTopic
    {
        /// <summary>
        /// Has a single ? bound to the mapping name. WRAPNAME through SERVERVERSION sit between the
        /// local and remote columns, and each selected column gets a caption in SetColumnCaptions.
        /// </summary>
        private const string strTypeMappingProperty = @"SELECT TYPE_MAPPING, MAPPINGDIRECTION, TYPESCHEMA, TYPENAME, DEFINER, LENGTH," +
" SCALE, LOWER_LEN, UPPER_LEN, LOWER_SCALE, UPPER_SCALE, S_OPR_P, BIT_DATA, WRAPNAME, SERVERNAME, SERVERTYPE, SERVERVERSION, REMOTE_TYPESCHEMA, REMOTE_TYPENAME," +
" REMOTE_META_TYPE, REMOTE_LOWER_LEN, REMOTE_UPPER_LEN, REMOTE_LOWER_SCALE, REMOTE_UPPER_SCALE, REMOTE_S_OPR_P, REMOTE_BIT_DATA, USER_DEFINED, REMARKS" +
@" FROM SYSCAT.TYPEMAPPINGS WHERE TYPE_MAPPING = ? FOR FETCH ONLY WITH UR";

        private static Sql sqlTypeMappingProperty;
        public TypeMappingPropertyTrl(string trl, IConnection conn) : base(trl, conn)
        {
            Sql = sqlTypeMappingProperty;
            Name = DB2Captions.Properties;
            TrlParser parser = new TrlParser(trl);
            // Binds the URI's DatabaseObject to the single ? in the query.
            Parameters = new object[] { parser.DatabaseObject };
        }

        public static void Init()
        {
            sqlTypeMappingProperty = new Sql(typeof(TypeMappingPropertyTrl), "TypeMappingProperty", "Type Mapping Property", strTypeMappingProperty, "DB2", "8.1");
        }

        protected override System.Windows.Forms.Control GetControl(System.Windows.Forms.Control previous)
        {
            // Whatever control CheckControl returns for the previous one is pointed at this node
            // before it is handed back.
            var control = Quest.Toad.Dov.BasePropertyViewControl.CheckControl(this, previous);
            control.Trl = this;
            return control;
        }

        /// <summary>
        /// Covers all 28 selected columns one for one. TYPE_MAPPING is captioned Name here, unlike
        /// the MappingName caption in the per-server list.
        /// </summary>
        protected override void SetColumnCaptions(FastData.FastTable table)
        {
            TrlUtil.SetColumnCaption(table, "TYPE_MAPPING", DB2Captions.Name);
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
            TrlUtil.SetColumnCaption(table, "WRAPNAME", DB2Captions.WrapperName);
            TrlUtil.SetColumnCaption(table, "SERVERNAME", DB2Captions.Server);
            TrlUtil.SetColumnCaption(table, "SERVERTYPE", DB2Captions.ServerType);
            TrlUtil.SetColumnCaption(table, "SERVERVERSION", DB2Captions.ServerVersion);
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
        /// <summary>
        /// These help values differ from the list nodes, which use other topic strings in a
        /// separate help file.
        /// </summary>
        public string HelpTopic
        {
            get { return "1003"; }
        }
        public string HelpFile
        {
            get { return "Toad.chm"; }
        }
    }
}
