/*
 * Defines an internal class with no state, holding just an empty parameterless constructor.
 */
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Db;
using Quest.Toad.Trl;

using Quest.FastData;


namespace Quest.Toad.SAP.Trl.ASE.Java
{
    class JavaPackageTrl
    {
        #region Constructor

	    public JavaPackageTrl( ) { }

	    #endregion
    }
}
