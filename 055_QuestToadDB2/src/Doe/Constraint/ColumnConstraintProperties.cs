/*
 * Describes a key-style constraint as a list of column names plus a primary flag. The list is
 * filled either from a catalog query under the constraint's COLUMNS node or from values the caller
 * supplies. The property filter rejects Comment on DB2ZOS connections. Clone copies the column
 * names into a fresh list, so the two objects never share one.
 */
using Quest.FastData;
using Quest.Toad.DB2.Trl.Constraint;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quest.Toad.DB2.Doe.Constraint
{
  public sealed class ColumnConstraintProperties : ConstraintProperties, ICloneable
  {
    #region Storage

    private bool isPrimary;
    /// <summary>
    /// Created once and never replaced; callers change it through the Columns getter, which returns
    /// this same list.
    /// </summary>
    private readonly List<string> columns = new List<string>();

    #endregion Storage

    public ColumnConstraintProperties()
    {
    }

    #region Properties

    [Browsable(false)]
    public bool CreateIndex { get; set; }

    [Browsable(false)]
    public bool IsPrimary
    {
      set { isPrimary = value; }
      get { return isPrimary; }
    }

    [Browsable(false)]
    public List<string> Columns
    {
      get { return columns; }
    }

    /// <summary>
    /// Rejects only Comment on a DB2ZOS connection; every other property, and Comment on any other
    /// connection type, passes.
    /// </summary>
    protected override bool PropertyFilter(PropertyDescriptor oProp)
    {
      if ((tableTrl.Connection.Type == "DB2ZOS") && (oProp.Name == "Comment"))
        return false;

      return true;
    }

    #endregion Properties

    #region Constructors

    /// <summary>
    /// The single-argument form and the three-argument catalog form both delegate with isPrimary
    /// set to false.
    /// </summary>
    public ColumnConstraintProperties(ITrl tableTrl)
      : this(tableTrl, false)
    {
    }

    public ColumnConstraintProperties(ITrl tableTrl, bool isPrimary)
      : base(tableTrl)
    {
      this.isPrimary = isPrimary;
    }

    public ColumnConstraintProperties(ITrl tableTrl, ConstraintTrl constraintTrl,
                                      ConstraintPropertiesTrl constraintPropertiesTrl)
      : this(tableTrl, constraintTrl, constraintPropertiesTrl, false)
    {
    }

    public ColumnConstraintProperties(ITrl tableTrl, ConstraintTrl constraintTrl,
                                      ConstraintPropertiesTrl constraintPropertiesTrl, bool isPrimary)
      : base(tableTrl, constraintTrl)
    {
      TrlParser constraintParser = new TrlParser(constraintTrl);
      TrlParser parser = new TrlParser(tableTrl);

      // The column query lives one level below the constraint, e.g. a constraint at .../FK1 is
      // read from .../FK1/COLUMNS.
      String columnsTrl = constraintTrl.Location + "/COLUMNS";
      ConstraintColumnsTrl sqlTrl = new ConstraintColumnsTrl(columnsTrl, parser, constraintTrl.Connection,
                                                             constraintParser.DatabaseObject);

      // Names are appended in the order the query table returns its rows, after anything already
      // in the list.
      foreach (FastRow row in sqlTrl.FastTable.Rows)
      {
        columns.Add((string) row["Column"]);
      }
      this.isPrimary = isPrimary;
    }

    public ColumnConstraintProperties(ITrl table, String name, String comment, ICollection<string> columns, bool isPrimary)
      : base(table, name, comment)
    {
      
      // Copies the items into this object's own list, so later changes to the caller's collection
      // are not seen here.
      this.columns.AddRange(columns);
      this.isPrimary = isPrimary;
    }

    #endregion Constructors

    #region ICloneable Members

    public object Clone()
    {
      // The constructor copies the items, so the clone gets a separate list holding the same
      // names.
      return new ColumnConstraintProperties(tableTrl, name, comment, columns, isPrimary);
    }

    #endregion ICloneable Members
  }
}
