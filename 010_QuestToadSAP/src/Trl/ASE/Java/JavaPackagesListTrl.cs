/*
 * Declares an internal class with no fields or methods beyond one parameterless constructor, whose
 * body is empty.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;

using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.Base;

namespace Quest.Toad.SAP.Trl.ASE.Java
{
    class JavaPackagesListTrl
    {
        #region Constructor

	    public JavaPackagesListTrl( ) { }

	    #endregion
    }
}
