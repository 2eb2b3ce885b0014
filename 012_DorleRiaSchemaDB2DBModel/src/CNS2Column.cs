/*
 * Models one DB2 column as a node in a schema tree. Nullability, identity, generated-always,
 * hidden and invisible flags share one bit field; the datatype, default text, owned identity
 * sequence, generation kind and identity start value sit beside it. NeedAlterTo, NeedRecreateTo
 * and NeedLoadReferencesTo compare this column, as the current state, with a new-state column to
 * decide what change is needed. The outcome depends on the parent object's kind and on the server
 * versions of both connections. CastMode feeds the parent table's partition and dimension
 * membership into CNS2Datatype.CastingSupport, and CopyTo deep-copies the datatype and sequence
 * into another column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.General.SysInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
   /// <summary>
   /// Only fields marked DataMember are serialized, so SeqNo and DoNotIgnoreIdentity are not part
   /// of the serialized state.
   /// </summary>
   [DataContract]
   public abstract class CNS2Column : CNS2Node, IHasDatatype, IOrdered
   {
      #region Bits

      /// <summary>
      /// Each boolean property below masks exactly one of these bits in m_bits; the remaining flags
      /// have no property in this class.
      /// </summary>
      [Flags]
      protected enum BitIdx : ushort
      {
         NotNullable = 0x0001,
         Identity = 0x0002,
         GeneratedAlways = 0x0004,
         Invisible = 0x0008,
         Hidden = 0x0010,
         Logged = 0x0020,
         Compact = 0x0040,
         Compressed = 0x0080,
         Inherited = 0x0100,
         /// <summary>
         /// Shares value 0x0020 with Logged, so setting either flag sets the same bit and the two
         /// cannot be told apart.
         /// </summary>
         AsSecurityLabel = Logged,
      }

      /// <summary>
      /// The As* and Undefined members are aliases with the same underlying values, so for example
      /// AsRowBegin == RowBegin compares true.
      /// </summary>
      public enum GenerateTypeInd
      {
         None,
         RowBegin, //sGen_Start (ROW [TRLEID11], {sGen_End, sGen_Start})
         RowEnd,//sGen_End (ROW [TRLEID12], {sGen_End, sGen_Start})
         RowChangeTimestamp,//sRow_Change_Timestamp (TIMESTAMP_FORMAT [FMTTS])    //[CreateMode]
         TransactionStartId,//sTransID                                           //[CreateMode]
         NonDeterministicExpression,//sExpression                                //[CreateMode]
         Undefined = None,
         AsRowChangeTimestamp = RowChangeTimestamp,
         AsRowBegin = RowBegin,
         AsRowEnd = RowEnd,
         AsTransactionId = TransactionStartId,
      }

      #endregion

      #region Serializable members

      [DataMember]
      protected BitIdx m_bits;                        // bits
      [DataMember]
      private CNS2Datatype m_Datatype;                // BASETYPE=xxx(lenOrSecond[, scale]) and NULLS YES
      [DataMember]
      private string m_sDataDefault;                  // DEFAULT=yyy
      [DataMember]
      private CNS2Sequence m_oIdSequence;             // On serialization creates clone of IDENTITYOPTIONS collected objects
      [DataMember]
      private GenerateTypeInd _generateType;

      [DataMember]
      private long _startIdentity;                    // STARTS WITH = xxx

      #endregion Serializable members

      #region Attributes

      #region NeedAlterTo

      public override bool NeedAlterTo(ICNSNode newState)
      {
         if (base.NeedAlterTo(newState))
            return true;
         return NeedAlterTo((CNS2Column)newState);
      }

      private bool NeedAlterTo(CNS2Column oSecond)
      {
         // Recreation-type comparison is on by default. It is switched off when both columns
         // belong to Query or Staging tables, or when this column has no parent or belongs to a
         // view; in those cases the method returns false.
         bool isRecreation = true;
         if (Parent is CNS2Table)
         {
            var par = (CNS2Table) Parent;
            if (par.Type == CNS2Table.TypeInd.Query || par.Type == CNS2Table.TypeInd.Staging)
            {
               var parSecond = oSecond.Parent as CNS2Table;
               if (parSecond != null &&
                   (parSecond.Type == CNS2Table.TypeInd.Query || parSecond.Type == CNS2Table.TypeInd.Staging))
               {
                  isRecreation = false;
               }
            }
         }

         if (Parent == null || Parent is CNS2View)
         {
            isRecreation = false;
         }

         if (isRecreation)
         {         
            // For DECFLOAT columns whose versions straddle 9.7, the change is not reported: either
            // this side is at least 9.7 and the target side is older, or this side is older, the
            // target is at least 9.7 and the manage mode is CreatePatch.
            if (Datatype.BaseTypeInd == oSecond.Datatype.BaseTypeInd && Datatype.BaseTypeInd == DataTypeInd.DECFLOAT)
            {
               if ((Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0 & oSecond.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) < 0) ||
                  (Connection.ServerVersion.CompareTo(CNSVersion.V9_7) < 0 & oSecond.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0 && this.RootManager.ManageMode == ManageModeInd.CreatePatch)) // decfloat is added only since DB2 9.7 FP5
                  return false;
            }
         
            // The same 9.7 version rule as above, applied to base types that can carry an inline
            // length.
            if (Datatype.BaseTypeInd == oSecond.Datatype.BaseTypeInd && CanColumnContainInlineLength())
            {
               if ((Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0 & oSecond.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) < 0) ||
                  (Connection.ServerVersion.CompareTo(CNSVersion.V9_7) < 0 & oSecond.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0 && this.RootManager.ManageMode == ManageModeInd.CreatePatch)) // VARCHAR(N) INLINE LENGTH is added only since DB2 9.7
                  return false;
            }

            // Any datatype difference reported by IsEquals (using the target database's mapper) is
            // enough to require an alter.
            if (!oSecond.Datatype.IsEquals(Datatype, oSecond.ParentDatabase.Mapper, true))
               return true;

            // Columns of synonyms skip the attribute comparison and go straight to the identity
            // and hidden checks.
            if (Parent.ItemType != SQLObject.SYNONYMS)
            {
               if (NotNullable != oSecond.NotNullable ||
                 Identity != oSecond.Identity ||
                 GeneratedAlways != oSecond.GeneratedAlways ||
                 DataDefault != oSecond.DataDefault)
                  return true;
            }

            // When this column is an identity, both sides must have a sequence; otherwise an
            // ApplicationException names the target column.
            if (Identity)
            {
               if (IdSequence == null || oSecond.IdSequence == null)
                  throw new ApplicationException("Identity sequence cannot be null when column is identity. Column name: " + oSecond.Name);
               if (!IdSequence.IsEquals(oSecond.IdSequence, oSecond.ParentDatabase.Mapper, true, false /*do not remap schema name if exist*/))
                  return true;
            }

            if (Hidden != oSecond.Hidden || GenerateType != oSecond.GenerateType)
            {
               // Hidden or generation-kind differences only count when both servers are at version
               // 9.0 or later.
               if (Connection.ServerVersion.CompareTo(CNSVersion.V9_0) >= 0 && oSecond.Connection.ServerVersion.CompareTo(CNSVersion.V9_0) >= 0)
                  return true;
            }
         }

         return false;
      }

      #endregion

      #region NeedLoadReferencesTo

      public override bool NeedLoadReferencesTo(ICNSNode newState)
      {
         // A null new state never needs references reloaded; any non-null node that is not a
         // CNS2Column throws on the cast.
         if (newState == null)
            return false;
         var oSecond = (CNS2Column) newState;
         // not check datatype
         if (Parent.ItemType != SQLObject.SYNONYMS)
         {
            if (NotNullable != oSecond.NotNullable ||
                Identity != oSecond.Identity ||
                GeneratedAlways != oSecond.GeneratedAlways ||
                DataDefault != oSecond.DataDefault)
               return true;
         }
         return base.NeedLoadReferencesTo(newState);
      }

      #endregion

      public int SeqNo { get; set; }

      /// <summary>
      /// Zero-based position for UDB, where SeqNo 1 gives Position 0; on UDB_iSeries, SeqNo is
      /// returned unchanged.
      /// </summary>
      public int Position
      {
         get
         {
            if (DBType == DBInd.UDB_iSeries)
               return SeqNo;
            else
               return SeqNo - 1;
         }
      }

      public long StartIdentity
      {
         get { return _startIdentity; }
         set { _startIdentity = value; }
      }

      #region NeedRecreateTo

      public override bool NeedRecreateTo(ICNSNode newState)
      {
         if (base.NeedRecreateTo(newState))
            return true;
         return NeedRecreateTo((CNS2Column)newState);
      }

      private bool NeedRecreateTo(CNS2Column oTarget)
      {
         // Columns of views and of Query tables are never recreated.
         if (Parent is CNS2View || (Parent is CNS2Table && ((CNS2Table)Parent).Type == CNS2Table.TypeInd.Query))
            return false;
         if (!oTarget.Datatype.IsEquals(Datatype, oTarget.ParentDatabase.Mapper, true))
         {
            // A datatype change on a column-organized UDB table that has grants always forces
            // recreation.
            if (oTarget.Parent is CNS2Table_UDB) 
            {
               CNS2Table_UDB tab = (CNS2Table_UDB) oTarget.Parent;
               if (tab.GrantsOn != null && tab.GrantsOn.Count > 0 && tab.TableOrg == CNS2Table_UDB.TableOrgInd.Column)
                  return true;//can't drop column with column grants
            }            
               
            // Otherwise recreation is needed unless the old type casts implicitly to the new one
            // and the target is not an identity column.
            return (CastMode(oTarget) != DB2TypeCastingInd.Implicitly) || oTarget.Identity;
         }

         // Before major version 10, a change of the hidden flag alone forces recreation.
         if (Connection.ServerVersion.Major < 10)
         {
           if (Hidden != oTarget.Hidden)
              return true;
          }

         // Attribute differences force recreation only when some Query table is among the objects
         // referencing this column's parent.
         if (NotNullable != oTarget.NotNullable ||
             Identity != oTarget.Identity ||
             GeneratedAlways != oTarget.GeneratedAlways ||
             DataDefault != oTarget.DataDefault)
         {
            if (((CNS2Node)Parent).ReferencedBy.OfType<CNS2Table>().Any(t => t.Type == CNS2Table.TypeInd.Query))
               return true;
         }
         return false;
      }

      public DB2TypeCastingInd CastMode(CNS2Column oTarget)
      {
         bool bReorgRecommended;
         return CastMode(oTarget, out bReorgRecommended);
      }

      /// <summary>
      /// Partition-key, partition-column and dimension membership are only looked up on servers of
      /// major version 9 or later with a CNS2Table_UDB parent; otherwise all three stay false.
      /// bReorgRecommended comes straight from CastingSupport.
      /// </summary>
      public DB2TypeCastingInd CastMode(CNS2Column oColTarget, out bool bReorgRecommended)
      {
         bool bPartKey = false, bQueryDims = false, bPartColumn = false;
         if (Connection.ServerVersion.Major >= 9)
         {
            var table = Parent as CNS2Table_UDB;
            if (table != null)
            {
               bPartKey = table.Partitioning.IsExists && table.Partitioning.ContainsColumn(Name);
               bPartColumn = table.PartitionColumns != null && table.PartitionColumns.Values.Contains(Name);

               bQueryDims = ((CNS2Table_UDB)Parent).DimensionsContainsColumn(Name);
            }
         }
         return CNS2Datatype.CastingSupport(Datatype, oColTarget.Datatype, DBType, Connection.ServerVersion, oColTarget.ParentDatabase.Mapper, true, bPartKey, bQueryDims, bPartColumn, out bReorgRecommended);
      }

      #endregion

      /// <summary>
      /// Each flag setter sets or clears only its own bit and leaves the others alone; for example,
      /// m_bits 0x0003 with NotNullable set to false becomes 0x0002.
      /// </summary>
      [PropertyCompare]
      public bool NotNullable
      {
         get { return ((m_bits & BitIdx.NotNullable) == BitIdx.NotNullable); }
         set
         {
            if (value)
               m_bits |= BitIdx.NotNullable;
            else
               m_bits &= ~BitIdx.NotNullable;
         }
      }

      [PropertyCompare]
      public bool Invisible
      {
         get { return (m_bits & BitIdx.Invisible) == BitIdx.Invisible; }
         set
         {
            if (value)
               m_bits |= BitIdx.Invisible;
            else
               m_bits &= ~BitIdx.Invisible;
         }
      }

      [PropertyCompare]
      public bool Hidden
      {
         get { return (m_bits & BitIdx.Hidden) == BitIdx.Hidden; }
         set
         {
            if (value)
               m_bits |= BitIdx.Hidden;
            else
               m_bits &= ~BitIdx.Hidden;
         }
      }

      [PropertyCompare]
      public bool Identity
      {
         get { return ((m_bits & BitIdx.Identity) == BitIdx.Identity); }
         set
         {
            if (value)
               m_bits |= BitIdx.Identity;
            else
               m_bits &= ~BitIdx.Identity;
         }
      }

      [PropertyCompare]
      public bool GeneratedAlways
      {
         get { return ((m_bits & BitIdx.GeneratedAlways) == BitIdx.GeneratedAlways); }
         set
         {
            if (value)
               m_bits |= BitIdx.GeneratedAlways;
            else
               m_bits &= ~BitIdx.GeneratedAlways;
         }
      }

      [PropertyCompareCompound]
      public CNS2Datatype Datatype
      {
         // Reading creates a CNS2Datatype owned by this column when none exists, so the getter
         // never returns null even after null was assigned. CopyTo and CheckProperties read the
         // field directly to avoid that creation.
         [DebuggerStepThrough]
         get { return m_Datatype ?? (m_Datatype = new CNS2Datatype(this)); }
         set { m_Datatype = value; }
      }

      [PropertyCompare]
      public virtual string DataDefault
      {
         get { return m_sDataDefault; }
         set { m_sDataDefault = value; }
      }

      public bool DoNotIgnoreIdentity { get; set; }

      /// <summary>
      /// The setter never stores the given sequence itself. On the first non-null value it creates
      /// a child node of the value's type, named "Id seq" when the value has no name, then copies
      /// the value into it. Null disposes the owned sequence, ignoring any exception, and clears
      /// it.
      /// </summary>
      [TypeConverter(typeof(ExpandableObjectConverter))]
      public CNS2Sequence IdSequence
      {
         get { return m_oIdSequence; }
         set
         {
            if (value != null)
            {
               if (m_oIdSequence == null)
               {
                  m_oIdSequence = (CNS2Sequence)NewNode(value.GetType(), string.IsNullOrEmpty(value.Name) ? "Id seq" : value.Name, this);
               }
               if (m_oIdSequence == null)
                  throw new ApplicationException("Unable to create identity sequence.");
               value.CopyTo(m_oIdSequence);
            }
            else
            {
               try
               {
                  if (m_oIdSequence != null)
                     m_oIdSequence.Dispose();
               }
               catch (Exception)
               { }
               m_oIdSequence = null;
            }
         }
      }

      public GenerateTypeInd GenerateType
      {
         get { return _generateType; }
         set { _generateType = value; }
      }

      public bool HasUDT
      {
         get
         {
            // True only for structured and distinct user-defined types.
            return Datatype.TypeInd == DataTypeInd.UDBSTRUCTURED ||
                    Datatype.TypeInd == DataTypeInd.UDBDISTINCT;
         }
      }

      public bool CanColumnContainInlineLength()
      {
         // Only the VARCHAR, GRAPHIC, VARGRAPHIC and CLOB base types return true; NeedAlterTo uses
         // this for its 9.7 version rule.
         switch (Datatype.BaseTypeInd)
         {
            case DataTypeInd.VARCHAR:
            case DataTypeInd.GRAPHIC:
            case DataTypeInd.VARGRAPHIC:
            case DataTypeInd.CLOB:
               return true;
            default:
               return false;
         }
      }
      
      public ICNSNode GetUDT()
      {
         // The node kind is TYPES for a structured type and ALIASES for a distinct type, looked up
         // under the Custom owner and name in the parent database. Null is returned when the
         // column has no user-defined type or Custom is null.
         if (HasUDT && Datatype.Custom != null)
         {
            var cneUDT = ParentDatabase.FindNode(NodeId.Create(Datatype.Custom.Owner, SQLObject.IMPLICIT_SCHEMA, Datatype.Custom.Name, Datatype.TypeInd == DataTypeInd.UDBSTRUCTURED ? SQLObject.TYPES : SQLObject.ALIASES));
            return cneUDT;
         }
         return null;
      }

      public NodeId GetUDTId()
      {
         if (HasUDT && Datatype.Custom != null)
         {         
            // A null Custom owner falls back to the parent schema's name; unlike GetUDT, this
            // method throws when there is no user-defined type.
            NodeId cneUDT = NodeId.Create(Datatype.Custom.Owner ?? ParentSchema.Name, SQLObject.IMPLICIT_SCHEMA, Datatype.Custom.Name, Datatype.TypeInd == DataTypeInd.UDBSTRUCTURED ? SQLObject.TYPES : SQLObject.ALIASES);
            return cneUDT;
         }
         throw new ApplicationException("");
      }

      public override SQLObject ItemType
      {
         get { return SQLObject.COLUMNS; }
      }

      public override DBInd DBType
      {
         get { return DBInd.UDB; }
      }

      #endregion Attributes

      #region Methods

      public override void FillReferenceGraph(IReferenceGraph rg)
      {
         base.FillReferenceGraph(rg);
         // For user-defined types, adds a reference from RealFullID.Parent to the custom type
         // after the base class's references.
         if (Datatype.TypeInd == DataTypeInd.UDBSTRUCTURED || Datatype.TypeInd == DataTypeInd.UDBDISTINCT)
            rg.AddReference(RealFullID.Parent, Datatype.Custom);
      }

      public override void CopyTo(ICNSNode iNodeTarget)
      {
         // After the base copy, a target that is not a CNS2Column receives nothing more.
         base.CopyTo(iNodeTarget);
         var column = iNodeTarget as CNS2Column;
         if (column == null)
            return;
         column.m_bits = m_bits;
         if (m_Datatype != null)
         {
            // The datatype is cloned and re-parented so that the two columns never share one
            // datatype instance.
            column.m_Datatype = m_Datatype.Clone();
            // The cloned datatype's Parent is set to the target column.
            column.m_Datatype.Parent = column;
         }
         column.m_sDataDefault = m_sDataDefault;
         column._generateType = _generateType;
         column.SeqNo = SeqNo;
         if (m_oIdSequence != null)
         {
            // The copy always goes into a new CNS2Sequence_UDB, whatever the source sequence's
            // runtime type. The field is written directly, bypassing the IdSequence setter; a
            // missing source sequence clears the target's.
            column.m_oIdSequence = new CNS2Sequence_UDB();
            m_oIdSequence.CopyTo(column.m_oIdSequence);
         }
         else
            column.m_oIdSequence = null;

         column._startIdentity = _startIdentity;
      }

      public override void CheckProperties(List<string> lMessages)
      {
         base.CheckProperties(lMessages);
         // All checkings of column data type should be implemented
         // in CNCDatatype.CheckProperties() method.
         // CNCColumn.CheckProperties method should be used only
         // for general (not depending on data type) checking to 
         // avoid code duplications.

         if (m_Datatype == null)
            return;
         // The datatype checks receive this column, not the message list; a null datatype field
         // skips every check below.
         m_Datatype.CheckProperties(this);

         // UDB Specific
         if (m_Datatype.TypeInd == DataTypeInd.UDBSTRUCTURED || m_Datatype.TypeInd == DataTypeInd.UDBDISTINCT)
         {
            // A structured or distinct type without a custom type or custom name adds a message
            // naming the parent-qualified column.
            if (m_Datatype.Custom == null || m_Datatype.Custom.Name == null)
               lMessages.Add(string.Format("Column {0}: type is {1}, but its name is undefined.", Parent.NameQuoted + "." + NameQuoted,
                  m_Datatype.TypeInd == DataTypeInd.UDBSTRUCTURED ? "structured" : "user defined"));
         }
      }

      #endregion Methods

      /// <summary>
      /// Protected, so only derived column classes can be instantiated.
      /// </summary>
      protected CNS2Column()
      { }

   }
}
