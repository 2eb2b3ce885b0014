/*
 * Lists every type mapping in the database, with no server filter, as a filtered list node under
 * the federated folder. Init builds the shared query from strTypeMappings, and each constructor
 * assigns it, so Init has to run first or Sql ends up null. The remaining members report fixed
 * icon, help and folder values, plus the optional columns a user may add.
 */
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.FederatedSystem
{
    public sealed class TypeMappingListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlType, ITrlHelpTopic, ITrlExtraColumnsAvailable
    {     
        /// <summary>
        /// Has no ? marker, so no Parameters are needed. Column order matters because the keys in
        /// ExtraColumnsAvailable line up with these positions.
        /// </summary>
        private const string strTypeMappings = @"SELECT TYPE_MAPPING, MAPPINGDIRECTION, TYPESCHEMA, TYPENAME, DEFINER, LENGTH, SCALE, LOWER_LEN," +
" UPPER_LEN, LOWER_SCALE, UPPER_SCALE, S_OPR_P, BIT_DATA, REMOTE_TYPESCHEMA, REMOTE_TYPENAME, REMOTE_META_TYPE, REMOTE_LOWER_LEN," +
" REMOTE_UPPER_LEN, REMOTE_LOWER_SCALE, REMOTE_UPPER_SCALE, REMOTE_S_OPR_P, REMOTE_BIT_DATA, USER_DEFINED, REMARKS" +
@" FROM SYSCAT.TYPEMAPPINGS FOR FETCH ONLY WITH UR";

        private static Sql sqlTypeMappings;
        private readonly int imageIndex;

        public TypeMappingListTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn)
        {
            // The static query is read at construction time, so calling Init later does not change
            // instances that already exist.
            Sql = sqlTypeMappings;
            imageIndex = 625;
        }
        /// <summary>
        /// Convenience overload that parses the URI and forwards to the three-argument constructor.
        /// </summary>
        public TypeMappingListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn) { }

        public static void Init()
        {
            sqlTypeMappings = new Sql(typeof(TypeMappingListTrl), "ShowTypeMappings", "All type mappings in a database", strTypeMappings, "DB2", "8.1");
        }
        
        public override string Name
        {
            get 
            { 
                // The caption is fixed rather than taken from the URI, so every instance shows the
                // same name.
                return DB2Captions.TypeMappings; 
            }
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
            // Places the node under the same federated folder caption that the other federated
            // lists use.
            get { return WrapperListTrl.FederatedFolder; }
        }
        public string SubFolder
        {
            get { return null; }
        }
        public string HelpTopic
        {
            get { return "39"; }
        }
        public string HelpFile
        {
            get { return "TS90.chm"; }
        }
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {

            // Builds a new list on every read, so callers may change it freely. Each key string is
            // the zero-based index of the matching column in strTypeMappings, with TYPE_MAPPING at
            // index 0 skipped. For example, "5" is LENGTH and "23" is REMARKS. Adding or
            // reordering columns in the SELECT means renumbering these keys.
            get
            {
                var extraColumns = new List<TrlExtraColumn>();
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.Direction, "1", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.LocalTypeSchema, "2", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.LocalTypeName, "3", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.Owner, "4", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.Length, "5", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.Scale, "6", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.MinimumLength, "7", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.MaximumLength, "8", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.MinimumScale, "9", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.MaximumScale, "10", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.ScalePrecisionRelationship, "11", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.ForBitData, "12", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.RemoteTypeSchema, "13", false));                
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.RemoteTypeName, "14", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.RemoteMetaType, "15", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.RemoteMinimumLength, "16", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.RemoteMaximumLength, "17", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.RemoteMinimumScale, "18", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.RemoteMaximumScale, "19", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.RemoteScalePrecisionRelationship, "20", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.RemoteForBitData, "21", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.UserDefined, "22", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.Comment, "23", false));
                return extraColumns;
            }
        }
    }
}
