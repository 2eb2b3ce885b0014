/*
 * An internal class whose sole member is an empty parameterless constructor.
 */
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Db;
using Quest.Toad.Trl;

using Quest.FastData;


namespace Quest.Toad.SAP.Trl.ASE.Java
{
    class JavaClassTrl
    {
        #region Constructor

	    public JavaClassTrl( ) { }

	    #endregion
    }
}
