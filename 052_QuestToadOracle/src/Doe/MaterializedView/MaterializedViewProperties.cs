/*
 * Holds the settings of a materialized view as separate objects: original and current copies of
 * the basic, refresh and partition settings, plus table, index and overflow physical attributes
 * that have no original copy. The class does no work itself. Every property stores a reference,
 * and its setter assigns only when the new reference differs, which leaves the same state as a
 * plain assignment. Nothing is copied, checked or raised. All members are null until a caller sets
 * them.
 */
using Quest.Toad.Oracle.Doe.Common.Attributes.Physical;
using Quest.Toad.Oracle.Doe.MaterializedView.Common;
using Quest.Toad.Oracle.Doe.Partitions;

namespace Quest.Toad.Oracle.Doe.MaterializedView
{
    public sealed class MaterializedViewProperties
	{
        #region Private Members

        /// <summary>
        /// Original and current references are held in separate fields, so setting one never
        /// touches the other.
        /// </summary>
        private MaterializedViewBasicProperties _origBasicProperties = null;
        private MaterializedViewBasicProperties _newBasicProperties = null;

        /// <summary>
        /// Physical attributes have one copy each, exposed as PhysicalProperties,
        /// IndexPhysicalProperties and OverflowPhysicalProperties.
        /// </summary>
        private AttrPhysical _physicalProperties = null;
        private AttrPhysical _indexPhysProperties = null;
        private AttrPhysical _overflowPhysProperties = null;

        private MaterializedViewRefreshProperties _origRefreshProperties = null;
        private MaterializedViewRefreshProperties _newRefreshProperties = null;

        private AttrPartitionParentObject _newPartitionProperties = null;
        private AttrPartitionParentObject _origPartitionProperties = null;

        #endregion

        #region Constructors

        public MaterializedViewProperties()
		{
		}

        #endregion

        #region Properties

        public MaterializedViewBasicProperties CurrentBasicProperties
        {
            get{ return _newBasicProperties; }

            set{ if( value != _newBasicProperties ) _newBasicProperties = value; }
        }

        public MaterializedViewBasicProperties OriginalBasicProperties
        {
            get{ return _origBasicProperties; }
            set{ if( value != _origBasicProperties ) _origBasicProperties = value; }
        }

        public AttrPhysical PhysicalProperties
        {
            get{ return _physicalProperties; }
            set{ if( value != _physicalProperties ) _physicalProperties = value; }
        }
        
        public MaterializedViewRefreshProperties CurrentRefreshProperties
        {
            get{ return _newRefreshProperties; }

            set{ if( value != _newRefreshProperties ) _newRefreshProperties = value; }
        }

        public MaterializedViewRefreshProperties OriginalRefreshProperties
        {
            get{ return _origRefreshProperties; }
            set{ if( value != _origRefreshProperties ) _origRefreshProperties = value; }
        }

        public AttrPhysical IndexPhysicalProperties 
        {
            get{ return _indexPhysProperties; }
            set{ if( value != _indexPhysProperties ) _indexPhysProperties = value; }
        }

        public AttrPhysical OverflowPhysicalProperties 
        {
            get{ return _overflowPhysProperties; }
            set{ if( value != _overflowPhysProperties ) _overflowPhysProperties = value; }
        }

        public AttrPartitionParentObject CurrentPartitionsProperties 
        {
            get{ return _newPartitionProperties; }
            set{ if( value != _newPartitionProperties ) _newPartitionProperties = value; }
        }

        /// <summary>
        /// The name differs from the other pairs: OrigPartitionsProperties is the original
        /// counterpart of CurrentPartitionsProperties.
        /// </summary>
        public AttrPartitionParentObject OrigPartitionsProperties
        {
            get{ return _origPartitionProperties; }
            set{ if( value != _origPartitionProperties ) _origPartitionProperties = value; }
        }

        #endregion
    }
}
