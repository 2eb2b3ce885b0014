/*
 * Describes a DB2 routine parameter by its datatype, direction, position, locator flag and default
 * value, with z/OS specifics left to subclasses. NeedRecreateTo lets the base node decide first
 * and then compares datatype, direction, position and default through a private overload. GetUDT
 * resolves a user-defined datatype to its node in the owning schema. CopyTo clones the datatype
 * into the target, and Definition renders the AS LOCATOR clause.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DorleRia.Schema.Common;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.SysInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    [DataContract, SimplyComparable]
    public abstract class CNS2Parameter : CNS2Node, IHasDatatype, IOrdered
    {
        /// <summary>The encoding scheme of a z/OS routine parameter (ENCODING_SCHEME).</summary>
        public DB2EncodingInd Encoding { get; set; }

        #region methods

        /// <summary>
        /// Casts newState, which throws if it is not a parameter. With the cast, the call below
        /// resolves to the private overload taking CNS2Parameter instead of recursing into this
        /// override.
        /// </summary>
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;
            CNS2Parameter oSecond = (CNS2Parameter) newState;
            return NeedRecreateTo(oSecond);
        }

        /// <summary>
        /// The datatype comparison goes through the parent database's Mapper. A default counts as
        /// set only when non-empty: null against "" needs no recreate, "0" against null does, and
        /// "0" against "0" does not.
        /// </summary>
        private bool NeedRecreateTo(CNS2Parameter oSecond)
        {
            if (!Datatype.IsEquals(oSecond.Datatype, ParentDatabase.Mapper, true) ||
                Type != oSecond.Type ||
                 SeqNo != oSecond.SeqNo)
                return true;
            if (!string.IsNullOrEmpty(DataDefault) || !string.IsNullOrEmpty(oSecond.DataDefault))
            {
                if (string.IsNullOrEmpty(DataDefault) || string.IsNullOrEmpty(oSecond.DataDefault) ||
                    DataDefault != oSecond.DataDefault)
                    return true;
            }
            return false;
        }
        #endregion
        #region inner declaration
        public enum ParmTypeInd
        {
            IN = 0,
            OUT = 1,
            INOUT = 2,
            Unknown = 3,
        }
        #endregion

        #region setters and getters
        [PropertyCompare]
        public CNS2Datatype Datatype
        {
            // Created on first read with this parameter as owner, so the getter never returns null
            // even though the field can still be null.
            get => m_Datatype ?? (m_Datatype = new CNS2Datatype(this));
            set => m_Datatype = value;
        }
        [PropertyCompare]
        public ParmTypeInd Type
        {
            get => m_indParmType;
            set => m_indParmType = value;
        }
        [PropertyCompare]
        public bool AsLocator
        {
            get => m_bAsLocator;
            set => m_bAsLocator = value;
        }
        [PropertyCompare]
        public string DataDefault
        {
            get => m_sDataDefault;
            set => m_sDataDefault = value;
        }
        /// <summary>
        /// The five datatype kinds that refer to a user-defined type; GetUDT resolves exactly
        /// these.
        /// </summary>
        public bool HasUDT =>
            Datatype.TypeInd == DataTypeInd.DISTINCT ||
            Datatype.TypeInd == DataTypeInd.STRUCTURED ||
            Datatype.TypeInd == DataTypeInd.ARRAY ||
            Datatype.TypeInd == DataTypeInd.CURSOR ||
            Datatype.TypeInd == DataTypeInd.ROW;
        public ICNSNode GetUDT()
        {
            if (!HasUDT || Datatype.Custom == null)
                return null;
            // A type with no custom type information cannot be resolved; a type with no owner is
            // looked up in the own schema, otherwise the owner schema comes from CreateSchema on
            // the parent database.
            CNS2Schema oOwnerSchema = Datatype.Custom.Owner == null ? ParentSchema : ((CNS2Database)ParentSchema.Parent).CreateSchema(Datatype.Custom.Owner);
            // HasUDT has already limited TypeInd to these five kinds, so each case looks up the
            // custom type name in the matching collection of the owner schema.
            switch (Datatype.TypeInd)
            {
                case DataTypeInd.DISTINCT:
                    return oOwnerSchema.DatatypesDistinct[Datatype.Custom.Name];
                case DataTypeInd.STRUCTURED:
                    return oOwnerSchema.DatatypesStructured[Datatype.Custom.Name];
                case DataTypeInd.ARRAY:
                    return oOwnerSchema.DatatypesArray[Datatype.Custom.Name];
                case DataTypeInd.CURSOR:
                    return oOwnerSchema.DatatypesCursor[Datatype.Custom.Name];
                case DataTypeInd.ROW:
                    return oOwnerSchema.DatatypesRow[Datatype.Custom.Name];
                default:
                    return null;
            }
        }
        #endregion
        #region Implementation of ICNSNode
        public override SQLObject ItemType => SQLObject.ParmDb2;
        /// <summary>
        /// Undefined here; the z/OS subclass returns UDB_ZOS.
        /// </summary>
        public override DBInd DBType => DBInd.Undefined;
        #endregion
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            if (!(iNodeTarget is CNS2Parameter oTo))
                return;

            // When the source datatype was never created, the target keeps its existing datatype.
            if (m_Datatype != null)
                oTo.m_Datatype = m_Datatype.Clone();
            oTo.m_indParmType = m_indParmType;
            oTo.m_bAsLocator = m_bAsLocator;
            oTo.m_sDataDefault = m_sDataDefault;
        }
        public override void CheckProperties(List<string> lMessages)
        {
            base.CheckProperties(lMessages);
            m_Datatype.CheckProperties(this);
        }

        public int SeqNo { get; set; }

        [DataMember]
        private CNS2Datatype m_Datatype;
        [DataMember]
        private ParmTypeInd m_indParmType;
        [DataMember]
        private bool m_bAsLocator;
        [DataMember]
        private string m_sDataDefault;

        /// <summary>
        /// Adds the clause with a leading space, ready to follow the type text, only for a locator
        /// parameter of a large-object or distinct type. Example: a CLOB with AsLocator gives " AS
        /// LOCATOR", while an INTEGER with AsLocator gives an empty string.
        /// </summary>
        internal String Definition()
        {
            if (!AsLocator)
                return "";
            switch (Datatype.TypeInd)
            {
                case DataTypeInd.LARGEOBJ:
                case DataTypeInd.DISTINCT:
                case DataTypeInd.BLOB:
                case DataTypeInd.CLOB:
                case DataTypeInd.DBCLOB:
                    return " AS LOCATOR";
            }
            return "";
        }
    }
}
