/*
 * Holds one import column's name, start position and length as plain settable values on a utility
 * object built from a schema and object name, with each property hidden from property grids.
 */
#region Using Directives

using System.ComponentModel;

using Quest.Toad.DB2.Utilities.Base;

#endregion

namespace Quest.Toad.DB2.Utilities.Import
{
  public class ImportColPropLUW : DB2BaseUtilObject
  {

    [Browsable(false)]
    public ImportColPropLUW(string objSchema, string objName)
      : base(objSchema, objName)
		{
		}

		#region Properties
    [Browsable(false)]
    public string ColName { get; set; }
    [Browsable(false)]
    public int ColStartPos { get; set; }
    [Browsable(false)]
    public int ColLength { get; set; }

    #endregion
  }
}
