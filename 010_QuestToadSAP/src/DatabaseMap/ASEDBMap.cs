/*
 * A map where two objects match when their type, schema and object name agree and the first Extra
 * entry is equal, with the rest of Extra ignored.
 */
using Quest.Toad.Trl;
namespace Quest.Toad.SAP.DatabaseMap
{
    public class ASEDBMap : SAPDBMap
    {
        #region Protected methods

        /// <summary>
        /// Two null Extra arrays also count as a match; one null and one set does not.
        /// </summary>
        protected override bool CompareTrls(ITrl trl1, ITrl trl2)
        {
            return trl1.Parser.Type == trl2.Parser.Type &&
                    trl1.Parser.Schema == trl2.Parser.Schema &&
                    trl1.Parser.DatabaseObject == trl2.Parser.DatabaseObject &&
                    ((trl1.Parser.Extra == null && trl2.Parser.Extra == null) ||
                        (trl1.Parser.Extra != null && trl2.Parser.Extra != null && trl1.Parser.Extra[0] == trl2.Parser.Extra[0])); //only object name
        }

        #endregion // Protected methods

        #region Constructors

        public ASEDBMap()
        {

        }

        #endregion // Constructors



    }

}
