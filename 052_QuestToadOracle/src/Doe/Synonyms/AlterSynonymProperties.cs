/*
 * Holds the settings shown in a property grid when an existing synonym is altered: the synonym's
 * owner, name and public flag, on top of the inherited object search fields. Copies come from the
 * copy constructor, which Clone calls. Instances are compared field by field through the ==
 * operator, which Equals delegates to. ForceReadOnly locks the three synonym fields, and
 * PropertyFilter shows either the owner or the public flag depending on _isPublic.
 */
using System;

using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Synonyms
{
    public sealed class AlterSynonymProperties : ObjectSearchParameters, ICloneable
    {
        private Toad.Trl.ITrl _synonymSchema;
        private string _synonymName;
        private bool _isPublic;


        public AlterSynonymProperties(Db.IConnection connection)
            : base(connection) { }

        /// <summary>
        /// Copies each field of synProps, inherited ones included, so the new instance describes
        /// the same synonym and search; the ITrl references are shared, not duplicated.
        /// </summary>
        public AlterSynonymProperties(AlterSynonymProperties synProps)
            : base(synProps._connection)
        {
            _synonymSchema = synProps._synonymSchema;
            _synonymName = synProps._synonymName;
            _isPublic = synProps._isPublic;
            //from the base
            _objectSchema = synProps._objectSchema;
            _currObjectName = synProps._currObjectName;
            _objectType = synProps._objectType;
            _objectNameLike = synProps._objectNameLike;
            _includeGrantable = synProps._includeGrantable;
        }


        [TrlEditor("SchemaList"), RequiredAttribute(typeof(TrlEditor)),
       Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor)),
       GlobalizedCategory(" Synonym Parameters"),
       GlobalizedName("Synonym Owner"),
          PropertyOrder(1),
      GlobalizedDescription("The schema that will own the synomym.")]
        public Toad.Trl.ITrl SynonymSchema
        {
            get
            {
                return _synonymSchema;
            }
            set
            {
                _synonymSchema = value;
                // This is the only synonym setter that notifies the base of a change; SynonymName
                // and IsPublic assign without notifying.
                base.OnPropertiesUpdated(this, null);
            }
        }

        [GlobalizedCategory(" Synonym Parameters"), GlobalizedName("Synonym Name"), PropertyOrder(2)]
        public string SynonymName
        {
            get
            {
                return _synonymName;
            }
            set
            {
                _synonymName = value;
            }
        }

        [GlobalizedCategory(" Synonym Parameters"), GlobalizedName("Public"), PropertyOrder(3)]
        public bool IsPublic
        {
            get { return _isPublic; }
            set { _isPublic = value; }
        }


        /// <summary>
        /// Returning true for the synonym owner, name and public flag keeps them read-only in the
        /// grid, so only the object search fields can be edited.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            if (oProp.Name == "IsPublic" || oProp.Name == "SynonymSchema" || oProp.Name == "SynonymName")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows one of the two rows: with _isPublic true the Public row is shown and the owner is
        /// hidden, and with it false the reverse; every other property is shown.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            bool bRetVal = true;

            if (oProp.Name == "IsPublic")
            {
                bRetVal = _isPublic;
            }

            if (oProp.Name == "SynonymSchema")
            {
                bRetVal = !_isPublic;
            }

            return bRetVal;
        }

        #region ICloneable Members

        public object Clone()
        {
            return new AlterSynonymProperties(this);
        }

        #endregion

        #region Equal Overrides

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The cast to object in the null test keeps it from calling the overloaded == operator;
        /// the final comparison then uses that operator for the field-by-field check.
        /// </summary>
        public override bool Equals(object obj)
        {
            AlterSynonymProperties rhs = obj as AlterSynonymProperties;
            if ((object)rhs == null)
            {
                return false;
            }
            return rhs == this;
        }

        public static bool operator ==(AlterSynonymProperties lhs, AlterSynonymProperties rhs)
        {
            if ((object)lhs == null || (object)rhs == null)
            {
                return false;
            }
            if ((object)lhs == (object)rhs)
            {
                return true;
            }
            // Schemas compare by their Location values rather than by reference, so two TRL
            // objects for the same location count as equal.
            return (lhs._synonymSchema.Location == rhs._synonymSchema.Location &&
                lhs._synonymName == rhs._synonymName &&
                lhs._isPublic == rhs._isPublic &&
                //from the base
                lhs._objectSchema.Location == rhs._objectSchema.Location &&
                lhs._currObjectName == rhs._currObjectName &&
                lhs._objectType == rhs._objectType &&
                lhs._objectNameLike == rhs._objectNameLike);
        }

        public static bool operator !=(AlterSynonymProperties lhs, AlterSynonymProperties rhs)
        {
            // Defined as the negation of == so the two operators always agree.
            return !(lhs == rhs);
        }
        #endregion
    }
}
