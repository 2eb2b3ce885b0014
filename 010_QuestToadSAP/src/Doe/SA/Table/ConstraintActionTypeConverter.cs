/*
 * Supplies the property grid with the choice of referential actions for a constraint, shaped by
 * the current connection's provider. With no current connection all five actions are offered,
 * while an IQProvider connection gets only No Action and Restrict.
 */
using System.ComponentModel;
using Quest.Toad.Util;
namespace Quest.Toad.SAP.Doe.SA.Table
{
  public  class ConstraintActionTypeConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Returning true makes the list exclusive, so the grid offers a drop-down and text typed
        /// outside these actions is not accepted.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var currentConnection = Global.CurrentConnection;
            if (currentConnection == null)
                return new TypeConverter.StandardValuesCollection(new string[] { ConstraintActionTypes.NOACTION, ConstraintActionTypes.RESTRICT, ConstraintActionTypes.CASCADE, ConstraintActionTypes.SETDEFAULT, ConstraintActionTypes.SETNULL});

            if (currentConnection.Provider is IQProvider)
                return new TypeConverter.StandardValuesCollection(new string[] { ConstraintActionTypes.NOACTION, ConstraintActionTypes.RESTRICT });
            return new TypeConverter.StandardValuesCollection(new string[] { ConstraintActionTypes.NOACTION, ConstraintActionTypes.RESTRICT, ConstraintActionTypes.CASCADE, ConstraintActionTypes.SETDEFAULT, ConstraintActionTypes.SETNULL });
        }
    }
}
