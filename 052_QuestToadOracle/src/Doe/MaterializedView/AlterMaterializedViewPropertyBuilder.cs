/*
 * Reads a materialized view's stored metadata through several Trl objects and builds a
 * MaterializedViewProperties object for the given action. GetObjectProperty creates the
 * physical-info and index Trls once and passes them to the helper methods, so every property group
 * is built from the same rows. Basic properties are built first because their organization type
 * and UsingIndex value decide which extra physical attribute objects are added. Overflow
 * attributes are added only for index-organized views, and index attributes only when UsingIndex
 * is set. Basic and refresh properties are each stored twice: as the current object and as a clone
 * of it.
 */
using System;
using System.Threading.Tasks;
using Quest.Toad.Oracle.Doe.MaterializedView.Enums;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Common.Attributes.Physical;
using Quest.Toad.Oracle.Trl.MaterializedViews;
using Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls;
using Quest.Toad.Oracle.Doe.MaterializedView.Common;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Oracle.Trl.Indexes;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Doe.Partitions;
using Quest.Toad.Trl;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Doe.MaterializedView
{
    /// <summary>
    /// Holds only the source Trl and the action. Each GetObjectProperty call creates its Trl
    /// readers again and returns a new properties object.
    /// </summary>
    public sealed class AlterMaterializedViewPropertyBuilder : IPropertyBuilder
    {
        private MaterializedViewTrl _mviewTrl = null;
        private EnumActionType _action;

        public AlterMaterializedViewPropertyBuilder(MaterializedViewTrl mviewTrl, EnumActionType action)
        {
            _mviewTrl = mviewTrl;
            _action = action;
        }

        public object GetObjectProperty()
        {
            TablePhysicalInfoTrl commonPhysInfoTrl = new TablePhysicalInfoTrl(_mviewTrl.Location + "/MviewPhysicalInfoTrl", _mviewTrl.Connection);
            TableIndexTrl mviewIndex = new TableIndexTrl(_mviewTrl.Location + "/MviewIndexTrl", _mviewTrl.Connection);
            MaterializedViewProperties mviewProperties = new MaterializedViewProperties();
            MaterializedViewBasicProperties mvBasicProps = CreateMaterializedViewBasicProperty(commonPhysInfoTrl, mviewIndex);
            mviewProperties.CurrentBasicProperties = mvBasicProps;
            // The Original object is a clone taken before anything can edit the Current one, so
            // later edits to CurrentBasicProperties are made on a different object than
            // OriginalBasicProperties.
            mviewProperties.OriginalBasicProperties = (MaterializedViewBasicProperties)mvBasicProps.Clone();
            MaterializedViewRefreshProperties mvRefreshProps = CreateMaterializedViewRefreshProperties();
            mviewProperties.CurrentRefreshProperties = mvRefreshProps;
            mviewProperties.OriginalRefreshProperties = (MaterializedViewRefreshProperties)mvRefreshProps.Clone();
            EnumPhysicalAttributeType basePhysAttrType = DefineBasePhysicalAttrType(mvBasicProps.MaterializedViewType);
            AttrPhysical attrPhysical = CreateMaterializedViewPhysicalProperties(commonPhysInfoTrl, basePhysAttrType);
            mviewProperties.PhysicalProperties = attrPhysical;
            if (mvBasicProps.MaterializedViewType == MaterializedViewOrganizationEnum.OrganizationIndex)
            {
                AttrPhysical overflowAttrPhys = CreateMaterializedViewOverflowPhysicalProperties(commonPhysInfoTrl);
                mviewProperties.OverflowPhysicalProperties = overflowAttrPhys;
            }
            // UsingIndex is set only when the index Trl returned at least one row.
            // CreateMaterializedViewIndexPhysicalProperties depends on that row existing.
            if (mvBasicProps.UsingIndex == MaterializedViewUsingIndexEnum.UsingIndex)
            {
                AttrPhysical indexPhysAttr = CreateMaterializedViewIndexPhysicalProperties(mviewIndex);
                mviewProperties.IndexPhysicalProperties = indexPhysAttr;
            }
            // The partition object receives delegates bound to mvBasicProps, so it reads the name
            // and column collection from that object each time it calls them.
            AttrPartitionParentObject partitionsProperties = CreateMaterializedViewPartitionProperties(mvBasicProps);
            mviewProperties.CurrentPartitionsProperties = partitionsProperties;

            return mviewProperties;
        }

        private MaterializedViewBasicProperties CreateMaterializedViewBasicProperty(TablePhysicalInfoTrl physTrl, TableIndexTrl index)
        {
            MaterializedViewBasicProperties basicProp = new MaterializedViewBasicProperties(_mviewTrl, _action);
            TrlParser trlParser = new TrlParser(_mviewTrl);
            basicProp.SchemaName = DoeUtils.QuoteSql(trlParser.Schema);
            MaterializedViewInfoTrl mviewInfoTrl = _mviewTrl.MaterializedViewProperties;
            TableColumnsInfoTrl mviewColumnInfoTrl = new TableColumnsInfoTrl(_mviewTrl.Location + "/MviewColumnsInfoTrl", _mviewTrl.Connection);
            // For CreateLike the name stays unset so the copy gets a new name; DefineMviewType
            // still compares against the source view's name.
            if (EnumActionType.CreateLike != _action)
            {
                basicProp.Name = DoeUtils.QuoteSql(_mviewTrl.Name);
            }
            basicProp.MaterializedViewType = DefineMviewType(DoeUtils.QuoteSql(_mviewTrl.Name), physTrl);
            basicProp.BuildMode = mviewInfoTrl.BuildMode;
            basicProp.RefreshDate = mviewInfoTrl.Date;
            basicProp.Parallel = mviewInfoTrl.Parallel;
            // Degree is copied only for parallel views; otherwise the value set by the constructor
            // is kept.
            if (EnumParallel.Parallel == basicProp.Parallel)
            {
                basicProp.Degree = mviewInfoTrl.Degree;
            }
            basicProp.Cache = mviewInfoTrl.Cache;
            basicProp.Logging = mviewInfoTrl.Logging;
            basicProp.Compress = mviewInfoTrl.Compress;
            basicProp.EnableQueryRewrite = mviewInfoTrl.EnableQueryRewrite;
            // If the view is marked as using an index but the index Trl returned no rows, neither
            // branch runs and UsingIndex keeps the value set by the constructor.
            if (mviewInfoTrl.UsingIndex && index.FastTable.Rows.Count > 0)
            {
                basicProp.UsingIndex = MaterializedViewUsingIndexEnum.UsingIndex;
            }
            else if (!mviewInfoTrl.UsingIndex)
            {
                basicProp.UsingIndex = MaterializedViewUsingIndexEnum.UsingNoIndex;
            }
            // Each column row is recorded twice: the raw COLUMN_NAME value goes into
            // MviewColumnsNamesList, and a quoted name with its data type goes into
            // MviewColumnsList. Missing fields are read as empty strings.
            foreach (FastData.FastRow row in mviewColumnInfoTrl.FastTable.Rows)
            {
                basicProp.MviewColumnsNamesList.Add(row["COLUMN_NAME"]);
                MaterializedViewColumnProperty mviewColumnProp = new MaterializedViewColumnProperty();
                mviewColumnProp.ColumnName = DoeUtils.QuoteSql(DoeUtils.ReadField(row, "COLUMN_NAME", string.Empty).ToString());
                mviewColumnProp.DataType = DoeUtils.ReadField(row, "DATA_TYPE", string.Empty).ToString();
                basicProp.MviewColumnsList.Add(mviewColumnProp);
            }
            MaterializedViewQueryTrl mviewQueryTrl = new MaterializedViewQueryTrl(_mviewTrl.Location + "/MviewQueryTrl", _mviewTrl.Connection);
            if (mviewQueryTrl.FastTable.Rows.Count > 0)
            {
                // Only the first cell of the first row is used, with trailing null characters
                // stripped from the query text. With no rows, Query is left unset.
                basicProp.Query = ((string)mviewQueryTrl.FastTable.Rows[0][0]).TrimEnd('\0');
            }
            if (basicProp.MaterializedViewType == MaterializedViewOrganizationEnum.OrganizationIndex)
            {
                InitIndexOrganizedMviewParameters(basicProp, physTrl, index);
            }
            return basicProp;
        }

        /// <summary>
        /// Scans the physical-info rows for the first one whose TABLE_NAME matches, ignoring case
        /// and surrounding spaces. In that row, an IOT_TYPE of IOT or IOT_OVERFLOW gives
        /// OrganizationIndex. This check comes first, so such a row never becomes Cluster.
        /// Otherwise the result is Cluster if the quoted CLUSTER_NAME is non-empty and Heap if it
        /// is empty. If no row matches, the result is Heap.
        /// </summary>
        private MaterializedViewOrganizationEnum DefineMviewType(string mviewName, TablePhysicalInfoTrl physTrl)
        {
            MaterializedViewOrganizationEnum type = MaterializedViewOrganizationEnum.OrganizationHeap;
            foreach (FastData.FastRow row in physTrl.FastTable.Rows)
            {
                if (string.Compare(DoeUtils.ReadField(row, "TABLE_NAME", string.Empty).ToString().Trim(), mviewName.Trim(), true) == 0)
                {
                    string clusterName = DoeUtils.QuoteSql(DoeUtils.DataRowFieldToString(row, "CLUSTER_NAME"));
                    string iotType = DoeUtils.DataRowFieldToString(row, "IOT_TYPE");
                    if (string.Compare(iotType, "IOT_OVERFLOW", true) == 0 || string.Compare(iotType, "IOT", true) == 0)
                    {
                        type = MaterializedViewOrganizationEnum.OrganizationIndex;
                        break;
                    }
                    if (string.IsNullOrEmpty(clusterName))
                    {
                        break;
                    }
                    type = MaterializedViewOrganizationEnum.Cluster;
                    break;
                }
            }
            return type;
        }

        /// <summary>
        /// PCT_THRESHOLD is read only when the first index row gives a non-empty name and the index
        /// physical-info Trl for that name returns a row; otherwise ThresholdPct is left untouched.
        /// </summary>
        private void InitIndexOrganizedMviewParameters(MaterializedViewBasicProperties basicProps, TablePhysicalInfoTrl commonPhysInfoTrl, TableIndexTrl index)
        {
            MaterializedViewIndexPhysicalInfoTrl mviewIndexPhysInfoTrl = null;
            string indexName = string.Empty;
            if (index.FastTable.Rows.Count > 0)
            {
                indexName = DoeUtils.QuoteSql(DoeUtils.DataRowFieldToString(index.FastTable.Rows[0], "Index Name"));
            }
            if (!string.IsNullOrEmpty(indexName))
            {
                mviewIndexPhysInfoTrl = new MaterializedViewIndexPhysicalInfoTrl(_mviewTrl.Location + "/MviewIndexPhysInfoTrl", _mviewTrl.Connection, indexName);
            }
            if (mviewIndexPhysInfoTrl != null && mviewIndexPhysInfoTrl.FastTable.Rows.Count > 0)
            {
                basicProps.ThresholdPct = DoeUtils.DataRowFieldToString(mviewIndexPhysInfoTrl.FastTable.Rows[0], "PCT_THRESHOLD");
            }
            // When the physical-info table has more than one row, the view is treated as having
            // overflow. Overflow is set and marked read-only, and the including column is read
            // from its own Trl.
            if (commonPhysInfoTrl.FastTable.Rows.Count > 1)
            {
                basicProps.OverflowReadOnly = basicProps.Overflow = true;
                MaterializedViewIncludingColumnTrl includingColumnTrl = new MaterializedViewIncludingColumnTrl(_mviewTrl.Location + "/MviewOverflowInfoTrl", _mviewTrl.Connection);
                basicProps.IncludeColumn = DoeUtils.QuoteSql(includingColumnTrl.ColumnName);
            }
        }

        private MaterializedViewRefreshProperties CreateMaterializedViewRefreshProperties()
        {
            return new MaterializedViewRefreshProperties(_mviewTrl.MaterializedViewProperties, _action);
        }

        /// <summary>
        /// Starts from an attribute object of the requested type. Values are loaded only if some
        /// row's TABLE_NAME equals the view's unquoted name; when Find gives a negative index, the
        /// defaults stay.
        /// </summary>
        private AttrPhysical CreateMaterializedViewPhysicalProperties(TablePhysicalInfoTrl physTrl, EnumPhysicalAttributeType physAttrType)
        {
            AttrPhysical attrPhys = new AttrPhysical(physAttrType, _mviewTrl, ToadObjectType.TklMV, _action);
            int index = physTrl.FastTable.Find(physTrl.FastTable.Columns["TABLE_NAME"], _mviewTrl.Name);
            if (index >= 0)
            {
                attrPhys.LoadPhysicalAttributes(physTrl.FastTable.Rows[index]);
            }

            return attrPhys;
        }

        private AttrPhysical CreateMaterializedViewOverflowPhysicalProperties(TablePhysicalInfoTrl physTrl)
        {
            AttrPhysical attrPhys = new AttrPhysical(EnumPhysicalAttributeType.Overflow, _mviewTrl, ToadObjectType.TklMV, _action);
            // The overflow row is found by IOT_NAME instead of TABLE_NAME; if none matches, the
            // defaults stay.
            int index = physTrl.FastTable.Find(physTrl.FastTable.Columns["IOT_NAME"], _mviewTrl.Name);
            if (index >= 0)
            {
                attrPhys.LoadPhysicalAttributes(physTrl.FastTable.Rows[index]);
            }
            return attrPhys;
        }

        private AttrPhysical CreateMaterializedViewIndexPhysicalProperties(TableIndexTrl indexTrl)
        {
            // Rows[0] exists here because GetObjectProperty calls this method only when UsingIndex
            // is set, and that value requires at least one index row.
            string indexName = (string)DoeUtils.ReadField(indexTrl.FastTable.Rows[0], "Index Name", string.Empty);
            AttrPhysical attrPhys = new AttrPhysical(EnumPhysicalAttributeType.UsingIndex, _mviewTrl, ToadObjectType.TklMV, _action);
            MaterializedViewIndexPhysicalInfoTrl mviewIndexPhysInfoTrl = new MaterializedViewIndexPhysicalInfoTrl(_mviewTrl.Location + "/MviewIndexPhysicalInfoTrl", _mviewTrl.Connection, DoeUtils.QuoteSql(indexName));
            if (mviewIndexPhysInfoTrl.FastTable.Rows.Count > 0)
            {
                attrPhys.LoadPhysicalAttributes(mviewIndexPhysInfoTrl.FastTable.Rows[0]);
            }
            return attrPhys;
        }

        private AttrPartitionParentObject CreateMaterializedViewPartitionProperties(MaterializedViewBasicProperties basicProps)
        {
            AttrPartitionParentObject partitionParentObj = new AttrPartitionParentObject(_action, ToadObjectType.TklMV,new GetHostObjectName(basicProps.GetMaterializedViewName), new GetHostObjectColumnsCollection(basicProps.GetMviewColumnsCollection), _mviewTrl);
            return partitionParentObj;
        }

        /// <summary>
        /// Index-organized views get IndexOrganized base attributes; heap and cluster views both
        /// get Standard.
        /// </summary>
        private EnumPhysicalAttributeType DefineBasePhysicalAttrType(MaterializedViewOrganizationEnum organization)
        {
            if (organization == MaterializedViewOrganizationEnum.OrganizationIndex)
                return EnumPhysicalAttributeType.IndexOrganized;
            return EnumPhysicalAttributeType.Standard;
        }
    }
}
