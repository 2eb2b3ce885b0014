/*
 * Holds the editable settings of a check constraint (its condition text, enforcement flag and
 * query-optimization flag) for a property grid. The values come from one of three places: the
 * first row of a catalog query result, values given directly by the caller, or the source object
 * during Clone. The catalog constructor chooses its columns by connection type. Clone sends every
 * field through the value constructor, so the copy carries the same table, name, comment and
 * flags.
 */
using Quest.Toad.DB2.Trl.Constraint;
using Quest.Toad.Editor;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using System;
using System.ComponentModel;

namespace Quest.Toad.DB2.Doe.Constraint
{
  public sealed class CheckConstraintProperties : ConstraintProperties, ICloneable
  {
    #region Storage

    /// <summary>
    /// Stays null after the parameterless and table-only constructors until the setter or another
    /// constructor fills it.
    /// </summary>
    private string checkCondition;
    private bool   enforce;
    private bool   enableQueryOptimization;

    #endregion Storage

    public CheckConstraintProperties()
    {
    }

    #region Properties

    [GlobalizedName("Enable Query Optimization"),
    GlobalizedCategory("Other"),
    PropertyOrder(1)]
    public bool EnableQueryOptimization
    {
      set { enableQueryOptimization = value; }
      get { return enableQueryOptimization; }
    }

    [GlobalizedName("Enforce"),
    GlobalizedCategory("Other"),
    PropertyOrder(2)]
    public bool Enforce
    {
      set { enforce = value; }
      get { return enforce; }
    }

    [GlobalizedName("CheckCondition"),
    GlobalizedCategory(" General"),
    PropertyOrder(3),
    PropertyEditorType(typeof(EditorControl)),
    Required(typeof(DropDownPropertyEditor)),
    Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public string CheckCondition
    {
      set { checkCondition = value; }
      get { return checkCondition; }
    }

    #endregion Properties

    #region Constructors

    public CheckConstraintProperties(ITrl table, ConstraintTrl constraintTrl,
                                     ConstraintPropertiesTrl constraintPropertiesTrl)
      : base(table)
    {
      // The name is taken from the constraint node itself, not from the query row.
      this.name = constraintTrl.Name;
      // Only these two connection types are read; for any other type the condition stays null and
      // both flags stay false.
      if (constraintTrl.Connection.Type == "DB2ZOS")
      {
        // On DB2ZOS only the condition is read, by column position from the first row, so comment
        // and both flags keep their defaults.
        this.checkCondition = ((Object)constraintPropertiesTrl.FastTable.Rows[0][2]).ToString();
      }
      else if (constraintTrl.Connection.Type == "DB2")
      {
        this.comment = ((Object)constraintPropertiesTrl.FastTable.Rows[0]["Comment"]).ToString();
        this.checkCondition = ((Object)constraintPropertiesTrl.FastTable.Rows[0]["CheckClause"]).ToString();
        // A flag becomes true only for the exact text "Y"; "N", an empty cell or any other text
        // gives false.
        this.enforce = ((Object)constraintPropertiesTrl.FastTable.Rows[0]["Enforced"]).ToString() == "Y";
        this.enableQueryOptimization = ((Object)constraintPropertiesTrl.FastTable.Rows[0]["EnableQueryOptimization"]).ToString() == "Y";
      }
    }

    public CheckConstraintProperties(ITrl table)
    : base(table)
    {
    }

    public CheckConstraintProperties(ITrl table, string name, string comment, string checkCondition, bool enforce, bool enableQueryOptimization)
      : base(table, name, comment)
    {

      this.name = name;
      this.checkCondition = checkCondition;
      this.enforce = enforce;
      this.enableQueryOptimization = enableQueryOptimization;
    }

    #endregion Constructors

    #region ICloneable Members

    public object Clone()
    {
      // The copy gets its own field values but refers to the same table node, so changing a flag
      // on the clone leaves the source unchanged.
      return new CheckConstraintProperties(tableTrl, name, comment, checkCondition, enforce, enableQueryOptimization);
    }

    #endregion ICloneable Members
  }
}
