/*
 * A map that labels materialized views with their own type name and leaves every other object to
 * the base class.
 */
using Quest.Toad.DatabaseMap.ViewModel;
using Quest.Toad.SAP.Trl.SA.View;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.DatabaseMap
{
    public class SADBMap : SAPDBMap
    {
        #region Public methods

        /// <summary>
        /// A ViewTrl whose ViewData marks it as materialized gets "MATERIALIZED VIEW". Anything
        /// else, including missing ViewData, falls back to the base method.
        /// </summary>
        public override string GetTrlObjectType(ITrl trl)
        {
            var viewTrl = trl as ViewTrl;

            if (viewTrl != null && viewTrl.ViewData != null && viewTrl.ViewData.IsMaterializedView)
            {
                return "MATERIALIZED VIEW";
            }

            return base.GetTrlObjectType(trl);
        }

        #endregion // Public methods

        #region Constructors

        public SADBMap()
        {

        }

        #endregion // Constructors



    }

}
