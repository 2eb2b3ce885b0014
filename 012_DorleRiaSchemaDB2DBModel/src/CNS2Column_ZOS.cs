/*
 * Models a DB2 column of the ZOS kind and decides, against a target state, whether a change needs
 * an ALTER or a drop-and-recreate, with version-dependent rules for defaults and renamed columns.
 * Generated-expression special registers are kept as GenerateExpressionInd values. Static helpers
 * convert them to and from SQL text and derive the datatype and length each one requires. The
 * default kind in m_indDefault is kept in step by the DataDefault setter. CopyTo copies the
 * ZOS-specific fields after the base copy.
 */
#region

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

#endregion

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// ILabeled is served by the Label property.
    /// </summary>
    [DataContract]
    public class CNS2Column_ZOS : CNS2Column, ILabeled
    {
        /// <summary>
        /// The first seven members take implicit values 0 to 6, so CURRENT_DATE = 7 continues the
        /// sequence without a gap. The DataDefault setter picks either DataDefaultValue or NULL.
        /// </summary>
        public enum DefaultInd { None, NULL, Undefined, CURRENT_SQLID, USER, DataDefaultValue, SESSION_USER,
        CURRENT_DATE = 7,
        CURDATE = 8,
        EMPTY = 9,
 }

        /// <summary>
        /// Names are SQL register names with spaces or dots turned into underscores;
        /// GeneratedExprToString and ParseGeneratedExpr convert between the two forms. The
        /// summaries list the datatype GetDatatypeForGeneratedExpr returns. NONDETERMINISTIC has no
        /// case there and yields null.
        /// </summary>
        public enum GenerateExpressionInd
        {
            /// <summary>
            /// No generate property
            /// </summary>
            None = 0,
            /// <summary>
            /// DATA_CHANGE_OPERATION
            /// 
            /// CHAR(1)
            /// </summary>
            DATA_CHANGE_OPERATION = 1,
            /// <summary>
            /// CURRENT_CLIENT_ACCTNG
            /// 
            /// VARCHAR(255)
            /// </summary>
            CURRENT_CLIENT_ACCTNG = 2,
            /// <summary>
            /// CURRENT_CLIENT_APPLNAME
            /// 
            /// VARCHAR(255)
            /// </summary>
            CURRENT_CLIENT_APPLNAME = 3,
            /// <summary>
            /// CURRENT_CLIENT_CORR_TOKEN
            /// 
            /// VARCHAR(255)
            /// </summary>
            CURRENT_CLIENT_CORR_TOKEN = 4,
            /// <summary>
            /// CURRENT_CLIENT_USERID
            /// 
            /// VARCHAR(255)
            /// </summary>
            CURRENT_CLIENT_USERID = 5,
            /// <summary>
            /// CURRENT_CLIENT_WRKSTNNAME
            /// 
            /// VARCHAR(255)
            /// </summary>
            CURRENT_CLIENT_WRKSTNNAME = 6,
            /// <summary>
            /// CURRENT_SERVER
            /// 
            /// CHAR(16)
            /// </summary>
            CURRENT_SERVER = 7,
            /// <summary>
            /// CURRENT_SQLID
            /// 
            /// VARCHAR(8)
            /// </summary>
            CURRENT_SQLID = 8,
            /// <summary>
            /// SESSION_USER
            /// 
            /// VARCHAR(128)
            /// </summary>
            SESSION_USER = 9,
            /// <summary>
            /// SYSIBM.PACKAGE_NAME
            /// 
            /// VARCHAR(128)
            /// </summary>
            SYSIBM_PACKAGE_NAME = 10,
            /// <summary>
            /// SYSIBM.PACKAGE_SCHEMA
            /// 
            /// VARCHAR(128)
            /// </summary>
            SYSIBM_PACKAGE_SCHEMA = 11,
            /// <summary>
            /// SYSIBM.PACKAGE_VERSION
            /// 
            /// VARCHAR(122)
            /// </summary>
            SYSIBM_PACKAGE_VERSION = 12,
            // members the DB2 plug-in (055) uses
            NONDETERMINISTIC = 13,
        };

        /// <summary>
        /// Can be written through Default. Every DataDefault assignment also overwrites it.
        /// </summary>
        [DataMember] private DefaultInd m_indDefault;
        [DataMember] private string m_sFieldProc;
        [DataMember] private Int64 m_createdts;
        [DataMember] private GenerateExpressionInd m_genExpression;
        [DataMember] private string m_sLabel;

        /// <summary>
        /// The base check wins. Otherwise newState must be a CNS2Column_ZOS, or the cast throws.
        /// </summary>
        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
                return true;
            return NeedAlterTo((CNS2Column_ZOS) newState);
        }

        private bool NeedAlterTo(CNS2Column_ZOS oTarget)
        {
            // For views and query tables, only a label difference counts, and only while the
            // IgnoreColumnLabel setting is off.
            if (Parent is CNS2View || (Parent is CNS2Table && ((CNS2Table) Parent).Type == CNS2Table.TypeInd.Query))
            {
                return (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreColumnLabel) && Label != oTarget.Label);
            }

            // When both sides are auxiliary tables, the column is never altered.
            if (Parent.ItemType == SQLObject.Table && oTarget.Parent.ItemType == SQLObject.Table &&
                ((CNS2Table) Parent).Type == CNS2Table.TypeInd.Auxilary &&
                ((CNS2Table) oTarget.Parent).Type == CNS2Table.TypeInd.Auxilary)
            {
                // Auxilary table column cannot be altered. It's lob type column.
                return false;
            }
            // result turns false when both parents are query or staging tables, or when this
            // column has no parent or belongs to a view.
            var result = true;
            var table = Parent as CNS2Table;
            if (table != null)
            {
                if (table.Type == CNS2Table.TypeInd.Query || table.Type == CNS2Table.TypeInd.Staging)
                {
                    var oTargetTable = oTarget.Parent as CNS2Table;
                    if (oTargetTable != null && (oTargetTable.Type == CNS2Table.TypeInd.Query || oTargetTable.Type == CNS2Table.TypeInd.Staging))
                    {
                        result = false;
                    }
                }
            }
            if (Parent == null || Parent is CNS2View)
            {
                result = false;
            }
            if (result)
            {
                // From V9_0 on, renamed columns in the target parent are handled by ALTER. Below
                // 9, NeedRecreateTo recreates the column instead.
                if (oTarget.Connection.ServerVersion.CompareTo(CNSVersion.V9_0) >= 0 &&
                    ((CNS2NodeWithColumns)oTarget.Parent).RenamedColumns != null &&
                    ((CNS2NodeWithColumns)oTarget.Parent).RenamedColumns.Count > 0)
                    return true;
                // Changes to the default, field procedure, security label flag or label (unless
                // ignored) are alterable.
                if (Default != oTarget.Default || DataDefault != oTarget.DataDefault || FieldProc != oTarget.FieldProc || AsSecurityLabel != oTarget.AsSecurityLabel
                    || (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreColumnLabel) && Label != oTarget.Label))
                    return true;
                // From V10_0 on, a scale change within the same type kind alters, for example
                // scale 0 to 6. This applies only when both sides can hold an inline length.
                if (CanColumnContainInlineLength() && oTarget.CanColumnContainInlineLength())
                {
                    if (oTarget.Connection.ServerVersion.CompareTo(CNSVersion.V10_0) >= 0)
                    {
                        if (Datatype.Scale != oTarget.Datatype.Scale && Datatype.TypeInd == oTarget.Datatype.TypeInd)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;
            return NeedRecreateTo((CNS2Column_ZOS) newState);
        }
        
        /// <summary>
        /// Runs only after base.NeedRecreateTo returned false. Views and query tables never need a
        /// recreate from these rules.
        /// </summary>
        private bool NeedRecreateTo(CNS2Column_ZOS oTarget)
        {
            if (Parent is CNS2View || (Parent is CNS2Table && ((CNS2Table) Parent).Type == CNS2Table.TypeInd.Query))
            {
                return false;
            }

            // A difference in any of these properties always recreates. The else-if runs only when
            // none of them differ.
            if (NotNullable != oTarget.NotNullable || Identity != oTarget.Identity || Hidden != oTarget.Hidden || GenerateType != oTarget.GenerateType
                || GenExpression != oTarget.GenExpression || FieldProc != oTarget.FieldProc || AsSecurityLabel != oTarget.AsSecurityLabel)
                return true;
            else if ((oTarget.Connection.CompatibleVersion ?? oTarget.Connection.ServerVersion).Major < 9)
            {
                if (Default != oTarget.Default || DataDefault != oTarget.DataDefault)
                    return true;
            }
            // A change of identity start value recreates only when both sides are identity
            // columns.
            if (Identity && oTarget.Identity && IdSequence.Start != oTarget.IdSequence.Start)
                return true;
            // Below major 9, renamed columns in the target parent force a recreate, mirroring the
            // V9_0 branch of NeedAlterTo.
            if (oTarget.Connection.ServerVersion.Major < 9)
                if (((CNS2NodeWithColumns) oTarget.Parent).RenamedColumns != null &&
                    ((CNS2NodeWithColumns) oTarget.Parent).RenamedColumns.Count > 0)
                    return true;
            return false;
        }

        public DefaultInd Default
        {
            get { return m_indDefault; }
            set { m_indDefault = value; }
        }

        public string FieldProc
        {
            get { return m_sFieldProc; }
            set { m_sFieldProc = value; }
        }

        /// <summary>
        /// Stored in m_bits under the BitIdx.Logged mask; the setter changes only that bit.
        /// </summary>
        public bool AsSecurityLabel
        {
            get { return (m_bits & BitIdx.Logged) == BitIdx.Logged; }
            set
            {
                if (value)
                    m_bits |= BitIdx.Logged;
                else
                    m_bits &= ~(BitIdx.Logged);
            }
        }

        public Int64 CreatedTS
        {
            get { return m_createdts; }
            set { m_createdts = value; }
        }

        /// <summary>
        /// Any non-null value, including an empty string, marks the default kind as
        /// DataDefaultValue, and null marks it as NULL. Set Default after DataDefault if another
        /// kind must be kept.
        /// </summary>
        public override string DataDefault
        {
            get { return base.DataDefault; }
            set 
            {
                base.DataDefault = value;
                // no information if default exists and its null ...
                if (value != null)
                    m_indDefault = DefaultInd.DataDefaultValue;
                else
                    m_indDefault = DefaultInd.NULL;
            }
        }

        public bool IsIdentity
        {
            get { return Identity; }
        }

        public string Label
        {
            get { return m_sLabel; }
            set { m_sLabel = value; }
        }

        /// <summary>
        /// Serialized; CopyTo copies it.
        /// </summary>
        [DataMember] public short HashKeyColSeq { get; set; }

        /// <summary>
        /// Tests Datatype.BaseTypeInd rather than TypeInd. It returns true for BLOB, CLOB and
        /// DBCLOB.
        /// </summary>
        public bool RequiredAuxTable
        {
            get
            {
                switch (Datatype.BaseTypeInd)
                {
                    case DataTypeInd.BLOB:
                    case DataTypeInd.CLOB:
                    case DataTypeInd.DBCLOB:
                        return true;
                }
                return false;
            }
        }

        public override DBInd DBType
        {
            get { return DBInd.ZOS; }
        }

        public GenerateExpressionInd GenExpression
        {
            get{ return m_genExpression; }
            set { m_genExpression = value; }
        }

        /// <summary>
        /// Turns enum names into SQL text. DATA_CHANGE_OPERATION gives "DATA CHANGE OPERATION",
        /// CURRENT_CLIENT_USERID gives "CURRENT CLIENT_USERID", and SYSIBM_PACKAGE_NAME gives
        /// "SYSIBM.PACKAGE_NAME". None yields "None", which GetGeneratedExpression avoids.
        /// </summary>
        public static string GeneratedExprToString(GenerateExpressionInd value)
        {
            return value.ToString().Replace("DATA_CHANGE_", "DATA CHANGE ").Replace("CURRENT_", "CURRENT ").Replace("SYSIBM_", "SYSIBM.");
        }

        /// <summary>
        /// Reverses GeneratedExprToString: "SYSIBM.PACKAGE_SCHEMA" becomes SYSIBM_PACKAGE_SCHEMA.
        /// Null, blank, unknown or differently cased text yields None, because a failed
        /// case-sensitive TryParse leaves genEnum at its default.
        /// </summary>
        public static GenerateExpressionInd ParseGeneratedExpr(string value)
    {
            GenerateExpressionInd genEnum = GenerateExpressionInd.None;
            if (!string.IsNullOrWhiteSpace(value))
            {
                var str = value.Replace("DATA CHANGE ", "DATA_CHANGE_").Replace("CURRENT ", "CURRENT_")
                    .Replace("SYSIBM.", "SYSIBM_");
                Enum.TryParse(str, out genEnum);
            }

            return genEnum;
        }

        /// <summary>
        /// Returns the datatype a generated expression requires and reports whether length fits it.
        /// CURRENT SQLID needs length 8 or more, so 0 is invalid. Every other expression with a
        /// positive length must match the precision exactly: "CURRENT SERVER" with 20 is invalid. A
        /// length of 0 or less is accepted for the others. None, NONDETERMINISTIC or unparsable
        /// text return null with isLengthValid true.
        /// </summary>
        public static CNS2Datatype GetDatatypeForGeneratedExpr(string value, Int32 length, out bool isLengthValid)
        {
            var isSpecificLength = false;
            isLengthValid = true;
            var expr = ParseGeneratedExpr(value);
            CNS2Datatype dtype = null;
            switch (expr)
            {
                case GenerateExpressionInd.DATA_CHANGE_OPERATION:
                    // Built with a null owner, so the returned datatype is not attached to any
                    // column.
                    dtype = new CNS2Datatype(null)
                    {
                        TypeInd = DataTypeInd.Char,
                        Precision = 1
                    };
                    break;
                case GenerateExpressionInd.CURRENT_CLIENT_ACCTNG:
                case GenerateExpressionInd.CURRENT_CLIENT_APPLNAME:
                case GenerateExpressionInd.CURRENT_CLIENT_CORR_TOKEN:
                case GenerateExpressionInd.CURRENT_CLIENT_USERID:
                case GenerateExpressionInd.CURRENT_CLIENT_WRKSTNNAME:
                    dtype = new CNS2Datatype(null)
                    {
                        TypeInd = DataTypeInd.VarChar,
                        Precision = 255
                    };
                    break;
                case GenerateExpressionInd.CURRENT_SERVER:
                    dtype = new CNS2Datatype(null)
                    {
                        TypeInd = DataTypeInd.Char,
                        Precision = 16
                    };
                    break;
                case GenerateExpressionInd.CURRENT_SQLID:
                    dtype = new CNS2Datatype(null)
                    {
                        TypeInd = DataTypeInd.VarChar,
                        Precision = 8
                    };
                    isSpecificLength = true;
                    if (length < dtype.Precision)
                    {
                        isLengthValid = false;
                    }
                    break;
                case GenerateExpressionInd.SESSION_USER:
                case GenerateExpressionInd.SYSIBM_PACKAGE_NAME:
                case GenerateExpressionInd.SYSIBM_PACKAGE_SCHEMA:
                    dtype = new CNS2Datatype(null)
                    {
                        TypeInd = DataTypeInd.VarChar,
                        Precision = 128
                    };
                    break;
                case GenerateExpressionInd.SYSIBM_PACKAGE_VERSION:
                    dtype = new CNS2Datatype(null)
                    {
                        TypeInd = DataTypeInd.VarChar,
                        Precision = 122
                    };
                    break;
                case GenerateExpressionInd.None:
                    break;
            }
            if (!isSpecificLength && length > 0 && dtype != null)
            {
                isLengthValid = (length == dtype.Precision);
            }
            return dtype;
        }

        /// <summary>
        /// Returns an empty string rather than "None" when no expression is set.
        /// </summary>
        public string GetGeneratedExpression()
        {
            var sText = string.Empty;
            if (GenExpression != GenerateExpressionInd.None)
            {
                sText = GeneratedExprToString(GenExpression);
            }
            return sText;
        }

        /// <summary>
        /// For example, DATA_CHANGE_OPERATION gives "AS (DATA CHANGE OPERATION)". Without an
        /// expression, the result is empty.
        /// </summary>
        public String ScriptGeneratedExpression()
        {
            var sText = GetGeneratedExpression();
            if (!string.IsNullOrEmpty(sText))
            {
                return string.Format("AS ({0})", sText);
            }
            return sText;
        }

        /// <summary>
        /// Only these ZOS fields are copied. m_bits is not copied here.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            // A target that is not a CNS2Column_ZOS receives only the base copy. m_indDefault is
            // written after base.CopyTo, so its value stands even if the base copy sets
            // DataDefault through the overriding setter.
            base.CopyTo(iNodeTarget);
            var target = iNodeTarget as CNS2Column_ZOS;
            if (target == null)
                return;
            target.m_indDefault = m_indDefault;
            target.m_sFieldProc = m_sFieldProc;
            target.m_sLabel = m_sLabel;
            target.CreatedTS = m_createdts;
            target.HashKeyColSeq = HashKeyColSeq;
            target.m_genExpression = m_genExpression;
        }
    }
}
