/*
 * Models DB2 views. A shared base holds the view text, body, catalog text, function path, check
 * option and explicit-column flag. A LUW subclass adds typed-view details: row type, supertype,
 * OID column and per-column options. Change detection runs base-first: each NeedAlterTo and
 * NeedRecreateTo override calls its base before comparing its own fields, so a difference found
 * higher up returns true at once. Text and body are compared through the parent database's mapper
 * using the PLSettings schema-name and named-parameter options. CopyTo fills a target of matching
 * type and stops quietly after the base copy when the type differs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    [DataContract]
    public abstract class CNS2View : CNS2NodeWithColumns, ICNSValidable, IHasFuncPath
    {
        #region Enums
        /// <summary>
        /// View Check Option Values
        /// </summary>
        public enum CheckOptionInd { None, CASCADED, LOCAL,
        /// <summary>
        /// NONE is an alias with the same underlying value as None, so the two names compare equal.
        /// </summary>
        NONE = None,
 }
        #endregion

        #region Data members
        /// <summary>
        /// The storage objects are readonly, so the setters and CopyTo change only their Text and
        /// never replace the objects.
        /// </summary>
        [DataMember]
        readonly TextStorage m_tsText = new TextStorage();

        [DataMember]
        readonly TextStorage m_tsBody = new TextStorage();

        [DataMember]
        readonly TextStorage m_tsCatalogText = new TextStorage();

        [DataMember]
        private string m_sFuncPath;

        [DataMember]
        private bool m_bInvalid;

        [DataMember]
        private CheckOptionInd m_indCheckOption;

        [DataMember]
        private bool _columnsSpecifiedExplisitly = true;
        #endregion

        #region ICNState Members
        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
                return true;
            return NeedAlterTo((CNS2View)newState);
        }

        private bool NeedAlterTo(CNS2View oSecond)
        {
            // An alter is enough when only the explicit-column flag or the Qualifier differs.
            if (this.ColumnsSpecifiedExplisitly != oSecond.ColumnsSpecifiedExplisitly)
                return true;
            if (this.Qualifier != oSecond.Qualifier)
                return true;
            return false;
        }

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;
            return NeedRecreateTo((CNS2View)newState);
        }

        private bool NeedRecreateTo(CNS2View oTarget)
        {
            // A different qualifier or check option requires recreation.
            if (this.Qualifier.CompareTo(oTarget.Qualifier) != 0)
                return true;
            if (this.CheckOption != oTarget.CheckOption)
                return true;

            // Column names are compared in order. A view listing A, B against one listing B, A
            // must therefore be recreated, even though both have the same set of names.
            if (this.ColumnsSpecifiedExplisitly != oTarget.ColumnsSpecifiedExplisitly ||
                !(Columns.Select(col => col.Name).SequenceEqual(oTarget.Columns.Select(col => col.Name)))
               )
                return true;
            if (this.ColumnsSpecifiedExplisitly || oTarget.ColumnsSpecifiedExplisitly)
            {
                if (this.Columns.Count != oTarget.Columns.Count)
                    return true;
            }

            // The XOR catches the case where exactly one side has a body (or text). When both are
            // null or both are set, the check falls through to the text comparison below.
            if ((oTarget.m_tsBody.Text == null) ^ (m_tsBody.Text == null) ||
                (oTarget.m_tsText.Text == null) ^ (m_tsText.Text == null))
                return true;
            // The raw stored texts are compared, not the Text and Body getters. The target
            // database's mapper decides equality using the IgnoreSchemaNames and
            // MapNamedParamsToOrders settings and the root database type.
            if (!oTarget.ParentDatabase.Mapper.AreTextsEqual(oTarget.m_tsBody.Text, m_tsBody.Text,
                                             RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreSchemaNames),
                                             RootManager.PLSettings.GetBoolean(PlOptionIdx.MapNamedParamsToOrders),
                                             RootManager.DBType
                              )
                )
                return true;
            // Text is compared only when this view has no body, and by the XOR above the target
            // then has none either. When a body exists, it alone decides.
            if (m_tsBody.Text == null &&
                !oTarget.ParentDatabase.Mapper.AreTextsEqual(oTarget.m_tsText.Text, m_tsText.Text,
                                                 RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreSchemaNames),
                                                 RootManager.PLSettings.GetBoolean(PlOptionIdx.MapNamedParamsToOrders),
                                                 RootManager.DBType
                )
                )
                return true;
            return false;
        }
        #endregion

        /// <summary>
        /// Text of the subselect in the SQL/PL dialect
        /// </summary>
        // Compared for the compare report, as Body: a changed text (or body) is what makes a view different.
        [PropertyCompare]
        public string Text
        {
            // Without a parent database or mapper, the stored text is returned unchanged;
            // otherwise schema names in it are mapped through MapSchemasInText.
            get
            {
                if (ParentDatabase == null || ParentDatabase.Mapper == null)
                    return m_tsText.Text;
                return ParentDatabase.Mapper.MapSchemasInText(m_tsText.Text);
            }
            set { m_tsText.Text = value; }
        }

        /// <summary>
        /// Text of the subselect in the MSF dialect
        /// </summary>
        public string CatalogText
        {
            get { return m_tsCatalogText.Text; }
            set { m_tsCatalogText.Text = value; }
        }


        [PropertyCompare]
        public string Body
        {
            get
            {
                // Body follows the same mapping rule as Text.
                if (ParentDatabase == null || ParentDatabase.Mapper == null)
                    return m_tsBody.Text;
                return ParentDatabase.Mapper.MapSchemasInText(m_tsBody.Text);
            }
            set { m_tsBody.Text = value; }
        }

        public string FuncPath
        {
            get { return m_sFuncPath; }
            set { m_sFuncPath = value; }
        }

        public bool Invalid
        {
            get { return m_bInvalid; }
            set { m_bInvalid = value; }
        }

        [PropertyCompare]
        public CheckOptionInd CheckOption
        {
            get { return m_indCheckOption; }
            set { m_indCheckOption = value; }
        }

        public bool ColumnsSpecifiedExplisitly
        {
            get { return _columnsSpecifiedExplisitly; }
            set { _columnsSpecifiedExplisitly = value; }
        }

        public override SQLObject ItemType { get { return SQLObject.View; } }

        protected override SQLObject ColumnType { get { return SQLObject.COLUMN; } }

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            CNS2View oCNS2ViewTarget = iNodeTarget as CNS2View;
            // A target that is not a view receives only the base copy, and no exception is raised.
            if (oCNS2ViewTarget == null)
                return;
            oCNS2ViewTarget.m_tsText.Text = m_tsText.Text;
            oCNS2ViewTarget.m_tsBody.Text = m_tsBody.Text;
            oCNS2ViewTarget.m_sFuncPath = m_sFuncPath;
            oCNS2ViewTarget.m_bInvalid = m_bInvalid;
            oCNS2ViewTarget.m_indCheckOption = m_indCheckOption;
            oCNS2ViewTarget._columnsSpecifiedExplisitly = _columnsSpecifiedExplisitly;
        }
        public override void CheckProperties(List<string> lMessages)
        {
            base.CheckProperties(lMessages);
            // Reads the mapped getters and reports only when both text and body are null or empty.
            if (string.IsNullOrEmpty(Text) && string.IsNullOrEmpty(Body))
                lMessages.Add(PLHelper.GetResString("Msg_ObjTextEmpty", RootManager.Switcher.GetTypeName(ItemType), NameQuoted));
        }

        internal override bool HasTextOrBody
        {
            get
            {
                return true;
            }
        }
    }

    [DataContract]
    public class CNS2View_UDB : CNS2View, IHierarchic
    {
        public enum TypeInd { Base, Typed }
        /// <summary>
        /// Holds the WITH OPTIONS clause for one typed-view column: its name, its READ ONLY flag
        /// and its SCOPE table.
        /// </summary>
        public class TypedViewColumnOptions:System.IComparable,System.ICloneable
        {
            private string m_sColName;
            private bool   m_bReadOnly;

            public string ColName
            {
                get { return m_sColName; }
                set { m_sColName = value; }
            }
            public bool ReadOnly
            {
                get { return m_bReadOnly; }
                set { m_bReadOnly = value; }
            }

            public CNS2FullName ScopeTable
            {
                get { return m_ScopeTable; }
                set { m_ScopeTable = value; }
            }

            /// <summary>
            /// Created together with the object, so the constructor below can fill Schema and Name
            /// directly.
            /// </summary>
            private CNS2FullName m_ScopeTable = new CNS2FullName();

            public TypedViewColumnOptions()
			{}
			public TypedViewColumnOptions( string sColName, bool bReadOnly, 
											   string sScopeTableSchema,
											   string sScopeTableName)
			{
                m_sColName            = sColName;
				m_bReadOnly           = bReadOnly;
                m_ScopeTable.Schema = sScopeTableSchema;
                m_ScopeTable.Name      = sScopeTableName;
			}
            #region ICNSForCompare Members

            public bool IsEquals(object oTarget,ICNSMapper iMapper,bool bMapDirection)
            {
                // Null and other types both end in the ArgumentException. Scope tables are
                // compared through the given mapper, not by reference.
                TypedViewColumnOptions tmp = oTarget as TypedViewColumnOptions;
                if (tmp == null)
                    throw new System.ArgumentException("Wrong type","oTarget");
                if(    tmp.m_sColName  != m_sColName 
                    || tmp.m_bReadOnly != m_bReadOnly
                    || !iMapper.AreNamesEqual( m_ScopeTable, tmp.m_ScopeTable ) )
                    return false;
                return true;
            }

            #endregion

            #region IComparable Members

            public int CompareTo(object obj)
            {
                // Options are ordered by column name only. The cast throws InvalidCastException
                // for any other type.
                return m_sColName.CompareTo(((TypedViewColumnOptions)obj).ColName);
            }

            #endregion

            #region ICloneable Members

            public object Clone()
            {
                // The copy gets its own CNS2FullName, built from the same schema and name strings.
                return new TypedViewColumnOptions( m_sColName, m_bReadOnly, m_ScopeTable.Schema, m_ScopeTable.Name );
            }
            #endregion

            public string ScriptOptions(string sSchemaName, QuotingTypeInd indQuoting)
            {
                // For column C1 with ReadOnly set and a scope table named T, the result is the
                // quoted C1 followed by " WITH OPTIONS READ ONLY SCOPE " and T's scripted full
                // name. When the scope table has no name, the SCOPE part is left out.
                string sResult = CNS2Node.QuoteName( m_sColName, indQuoting ) + " WITH OPTIONS";
                
                if (m_bReadOnly)
                    sResult += " READ ONLY";

                if (!string.IsNullOrEmpty(m_ScopeTable.Name))
                    sResult += " SCOPE " + m_ScopeTable.ScriptFullName(sSchemaName, indQuoting);

                return sResult;
            }
        }

        #region Data members
        /// <summary>
        /// Only the view type and the row-movement flag carry DataMember; the typed-view fields
        /// below are not part of the data contract.
        /// </summary>
        [DataMember]
        private CNS2View_UDB.TypeInd m_indViewType;

        [DataMember]
        private bool m_bRowMovement;

        private List<TypedViewColumnOptions> m_lColumnOptions = new List<TypedViewColumnOptions>();

        private bool m_bOidUnchecked;

        private DorleRia.Schema.DB2.DBModel.CNS2Column_UDB _oidColumn;

        private CNS2FullName m_RowType = new CNS2FullName();

        private CNS2FullName m_Super = new CNS2FullName();


        #endregion

        #region ICNState Members
        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
                return true;
            return NeedAlterTo((CNS2View_UDB)newState);
        }

        private bool NeedAlterTo(CNS2View_UDB oSecond)
        {
            if (Type != oSecond.Type)
                return true;
            if (Type == TypeInd.Typed)
            {
                // Presence is compared with XOR first, so the name comparison runs only when both
                // views have an OID column.
                if ((OidColumn != null) ^ (oSecond.OidColumn != null) || OidColumn != null && OidColumn.Name != oSecond.OidColumn.Name)
                    return true;
                if (OidUnchecked != oSecond.OidUnchecked ||
                    !RootManager.Mapper.AreNamesEqual(RowType, oSecond.RowType) ||
                    !RootManager.Mapper.AreNamesEqual(Super, oSecond.Super))
                    return true;
            }
            // Column options are compared position by position for every view type, so the same
            // options in a different order count as a change.
            if (ColumnOptions.Count != oSecond.ColumnOptions.Count)
                return true;
            for (int cur = 0; cur < ColumnOptions.Count; cur++)
            {
                if (!ColumnOptions[cur].IsEquals(oSecond.ColumnOptions[cur], RootManager.Mapper, true))
                    return true;
            }

            return false;
        }

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;
            return NeedRecreateTo((CNS2View_UDB)newState);
        }

        private bool NeedRecreateTo(CNS2View_UDB oTarget)
        {
            // A row-movement difference forces recreation unless the IgnoreRowMovementDiffs
            // setting is on.
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreRowMovementDiffs) &&
                (RowMovement != oTarget.RowMovement))
                return true;
            return false;
        }

        #endregion

        public TypeInd Type
        {
            get { return m_indViewType; }
            set { m_indViewType = value; }
        }

        [PropertyCompare]
        public bool RowMovement
        {
            get { return m_bRowMovement; }
            set { m_bRowMovement = value; }
        }

        /// <summary>
        /// For typed views: column name(oid column)
        /// </summary>
        public CNS2Column_UDB OidColumn 
        {
			get{return _oidColumn;}
			set
            {
                _oidColumn = value;
                // A column without a name gets the placeholder name "<oid_column>". This changes
                // the passed-in column object itself.
                if (_oidColumn != null && string.IsNullOrEmpty(_oidColumn.Name))
                    _oidColumn.Name = "<oid_column>";
            }
		}

        public bool OidUnchecked
        {
            get { return m_bOidUnchecked; }
            set { m_bOidUnchecked = value; }
        }

        public CNS2FullName RowType
        {
            get { return m_RowType; }
            set
            {
                // Assigning null clears the current name through SetNull instead of storing null,
                // so the setter never leaves the field null.
                if (value == null)
                {
                    if (m_RowType != null)
                        m_RowType.SetNull();
                }
                else
                    m_RowType = value;
            }
        }


        public List<TypedViewColumnOptions> ColumnOptions
        {
            get { return m_lColumnOptions; }
        }

        public CNS2FullName Super
        {
            get { return m_Super; }
            set
            {
                // Super follows the same null rule as RowType.
                if (value == null)
                {
                    if (m_Super != null)
                        m_Super.SetNull();
                }
                else
                    m_Super = value;
            }
        }


        public override DBInd DBType { get { return DBInd.UDB; } }

        public override bool SupportsAutomaticRevalidation
        {
            get
            {
                return true;
            }
        }

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            CNS2View_UDB oCNS2ViewTarget = iNodeTarget as CNS2View_UDB;
            if (oCNS2ViewTarget == null)
                return;
            oCNS2ViewTarget.m_bRowMovement = m_bRowMovement;
            oCNS2ViewTarget.m_indViewType = m_indViewType;
            if (_oidColumn == null)
                oCNS2ViewTarget._oidColumn = null;
            else
            {
                // The OID column is rebuilt through the target's NewNode, using the same runtime
                // type and name with the target passed in, and is then filled by the source
                // column's CopyTo. This way the two views do not share one column node.
                oCNS2ViewTarget._oidColumn = (CNS2Column_UDB)oCNS2ViewTarget.NewNode(_oidColumn.GetType(), _oidColumn.Name, oCNS2ViewTarget);
                _oidColumn.CopyTo(oCNS2ViewTarget._oidColumn);
            }
            oCNS2ViewTarget.m_bOidUnchecked = m_bOidUnchecked;
            // The row type and supertype names reach the target as Clone() results rather than as
            // shared references.
            oCNS2ViewTarget.m_RowType = m_RowType.Clone();
            oCNS2ViewTarget.m_Super = m_Super.Clone();
            // The list is new and each option object is cloned from the source.
            oCNS2ViewTarget.m_lColumnOptions = new List<TypedViewColumnOptions>(m_lColumnOptions.Select(o => (TypedViewColumnOptions)o.Clone()));
        }

        public override void CheckProperties(List<string> lMessages)
        {
            base.CheckProperties(lMessages);
            // After the base checks, both names are passed to CheckSchema together with this view.
            m_RowType.CheckSchema(this);
            m_Super.CheckSchema(this);
        }
    }

    [DataContract]
    public class CNS2View_ZOS : CNS2View
    {
        /// <summary>
        /// The zOS view adds no fields and only reports its database type.
        /// </summary>
        public override DBInd DBType { get { return DBInd.zOS; } }
    }
}
