/*
 * Builds the full property set for creating a new materialized view from its tree node.
 * GetObjectProperty creates the basic properties first, because the partition properties get the
 * view name and column list through delegates bound to that basic-properties object. It then adds
 * the refresh properties and three physical-attribute sets: standard, using-index and overflow.
 * Every part shares the same node and the same action.
 */
using Quest.Toad.Oracle.Doe.Common;
using Quest.Toad.Oracle.Doe.Common.Attributes.Physical;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.MaterializedView.Common;
using Quest.Toad.Oracle.Doe.Partitions;
using Quest.Toad.Oracle.Trl.MaterializedViews;
using Quest.Toad.Trl;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Doe.MaterializedView
{
    public sealed class NewMaterializedViewPropertyBuilder : IPropertyBuilder
    {
        private MaterializedViewTrl _mviewTrl;
        /// <summary>
        /// Nothing in the class reassigns this field, so every part is built for Create.
        /// </summary>
        private EnumActionType _action = EnumActionType.Create;

        public NewMaterializedViewPropertyBuilder(MaterializedViewTrl mviewTrl)
        {
            _mviewTrl = mviewTrl;
        }

        #region IPropertyBuilder Members

        public object GetObjectProperty()
        {
            MaterializedViewProperties allProperties = new MaterializedViewProperties();

            MaterializedViewBasicProperties basicProperties = CreateBasicProperties();
            // Delegates rather than values are passed here, so each later call reads the current
            // name and columns from the basic properties, including edits made after this point.
            AttrPartitionParentObject partitionsProperties = new AttrPartitionParentObject(_action,
                ToadObjectType.MaterializedView, new GetHostObjectName(basicProperties.GetMaterializedViewName),
                new GetHostObjectColumnsCollection(basicProperties.GetMviewColumnsCollection), _mviewTrl);
            allProperties.CurrentBasicProperties = basicProperties;
            allProperties.CurrentPartitionsProperties = partitionsProperties;
            allProperties.CurrentRefreshProperties = new MaterializedViewRefreshProperties(_mviewTrl, _action);
            allProperties.PhysicalProperties = CreatePhysicalProperties(EnumPhysicalAttributeType.Standard);
            allProperties.IndexPhysicalProperties = CreatePhysicalProperties(EnumPhysicalAttributeType.UsingIndex);
            allProperties.OverflowPhysicalProperties = CreatePhysicalProperties(EnumPhysicalAttributeType.Overflow);

            return allProperties;
        }

        #endregion

        #region Private Methods

        private AttrPhysical CreatePhysicalProperties(EnumPhysicalAttributeType attrType)
        {
            return new AttrPhysical(attrType, _mviewTrl, ToadObjectType.MaterializedView, _action);
        }

        private MaterializedViewBasicProperties CreateBasicProperties()
        {
            MaterializedViewBasicProperties basicProperties = new MaterializedViewBasicProperties(_mviewTrl, _action);
            // Only the schema, parsed from the node, is preset here; every other basic property
            // keeps the value its constructor gives it.
            TrlParser parser = new TrlParser(_mviewTrl);
            basicProperties.SchemaName = parser.Schema;

            return basicProperties;
        }

        #endregion
    }
}
