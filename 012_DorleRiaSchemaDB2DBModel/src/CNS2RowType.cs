/*
 * Models a row type as a node whose columns are fields, kept in the node's Field collection.
 * OnCreated caches that collection in m_itreeFields, which CreateField, AddField, DropField,
 * CheckProperties and CopyTo then use. A change to the Published flag forces recreation. CopyTo
 * carries over the base object, type names, count, anchoring flag, Published and the fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2RowType : CNS2NodeWithColumns
    {
        #region Properties

        /// <summary>
        /// The setter never stores null. A null value marks the current CNS2FullName as null
        /// through SetNull and keeps the same instance, while a non-null value replaces it.
        /// </summary>
        private CNS2FullName m_BaseObject = new CNS2FullName();
        public CNS2FullName BaseObject {
            get { return m_BaseObject; }
            set {
                if (value == null)
                {
                    if (m_BaseObject != null)
                        m_BaseObject.SetNull();
                }
                else
                {
                    this.m_BaseObject = value;

                }
            }
        }
        string m_BaseType;
        public string BaseType
        {
            get { return m_BaseType; }
            set { m_BaseType = value; }
        }
        string m_GlobalVarType;
        public string GlobalVarType
        {
            get { return m_GlobalVarType; }
            set { m_GlobalVarType = value; }
        }
        int m_FieldsCount;
        public int FieldsCount
        {
            get { return m_FieldsCount; }
            set { m_FieldsCount = value; }
        }
        bool m_Anchored;
        public bool Anchored
        {
            get { return m_Anchored; }
            set { m_Anchored = value; }
        }

        /// <summary>
        /// Null until OnCreated runs; AddField, DropField, CheckProperties and CopyTo use it, so
        /// OnCreated must come first.
        /// </summary>
        NodeCollection m_itreeFields;

        /// <summary>
        /// Reads the collection from CollectionPack on every call instead of using the cached
        /// field.
        /// </summary>
        public NodeCollection Fields
        {
            get { return CollectionPack[SQLObject.Field]; }
        }
        /// <summary>
        /// Single throws InvalidOperationException when no field, or more than one field, has the
        /// given sequence number. The cast expects every entry to be a CNS2Field.
        /// </summary>
        public ICNSNode GetFieldBySeqNumber(int nColSeq)
        {
            return Fields.
                            Select(kvp => (CNS2Field)kvp).
                            Single(f => f.SeqNo == nColSeq);
        }
        public int GetFieldCount()
        {
            return Fields.Count;
        }

        #endregion

        #region INode implementation

        public override void OnCreated()
        {
            base.OnCreated();
            m_itreeFields = CollectionPack[SQLObject.Field];
        }
        #region Behaviour defining properties

        public override DBInd DBType
        {
            get
            {
                return DBInd.ZOS;
            }
        }
        public override SQLObject ItemType
        {
            get
            {
                return SQLObject.RowType;
            }
        }

        #endregion

        #region Compare
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
            {
                return true;
            }
            return NeedRecreateTo((CNS2RowType)newState);
        }
        /// <summary>
        /// A Published value that differs between the two states, for example false here and true
        /// in the target, returns true; nothing else on the row type forces recreation here.
        /// </summary>
        private bool NeedRecreateTo(CNS2RowType oTarget)
        {
            if (this.Published != oTarget.Published)
            {
                return true;
            }
            
            return false;
        }

       

        

        #endregion

        #region Validation

        /// <summary>
        /// Runs the base checks first, then the overload that takes the field collection, appending
        /// its messages to lMessages.
        /// </summary>
        public override void CheckProperties(List<string> lMessages)
        {
            base.CheckProperties(lMessages);
            CheckProperties(lMessages, m_itreeFields);
        } 

        #endregion

        #endregion

        #region Column Children

        /// <summary>
        /// Creates the field through NewNode with this row type as parent and sets its data type to
        /// Character. It then adds the field through the virtual AddField, so overrides of AddField
        /// also apply.
        /// </summary>
        public virtual ICNSNode CreateField(string sFieldName)
        {
            Type theType = typeof(CNS2Field);
            CNS2Field ret = (CNS2Field)NewNode(theType, sFieldName, this);
            ret.Datatype.TypeInd = DataTypeInd.Character;
            return AddField(ret);
        }


        public virtual ICNSNode AddField(ICNSNode iField)
        {
            m_itreeFields.Add(iField);
            iField.Parent = this;
            return iField;
        }

        /// <summary>
        /// A name not in the collection throws ArgumentException; otherwise the field is disposed
        /// while still reachable, then removed.
        /// </summary>
        public virtual void DropField(NodeId sFieldName)
        {
            if (!m_itreeFields.ContainsKey(sFieldName))
            {
                throw new ArgumentException("Row type does not contain Field named " + Quote(sFieldName), "sFieldName");
            }
            //
            // Retrieve, then dispose before removing from collection
            //
            ICNSNode iField = m_itreeFields[sFieldName];
            iField.Dispose();

            m_itreeFields.Remove(sFieldName);
        }

        #endregion

        #region Behaviour defining properties
        protected override SQLObject ColumnType
        {
            get { return SQLObject.Field; }
        }
        #endregion

        #region Published
        public bool Published { get; set; }
        #endregion

        #region Constructor

        public CNS2RowType()
        {
        }

        #endregion

        #region Overrides

        #region ICNSNode Members

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            CNS2RowType oNodeTarget = iNodeTarget as CNS2RowType;
            if (oNodeTarget == null)
            {
                return;
            }
            oNodeTarget.m_BaseObject = m_BaseObject.Clone();
            oNodeTarget.m_BaseType = m_BaseType;
            oNodeTarget.m_GlobalVarType = m_GlobalVarType;
            oNodeTarget.m_FieldsCount = m_FieldsCount;
            oNodeTarget.m_Anchored = m_Anchored;
            oNodeTarget.Published = Published;
            // Fields go through CopyCollectionTo into the target's own cached collection, so
            // OnCreated must also have run on the target.
            CopyCollectionTo(m_itreeFields, oNodeTarget, oNodeTarget.m_itreeFields);
        } 

        #endregion


        #endregion
    }

   
}
