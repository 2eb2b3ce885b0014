/*
 * Holds expression strings keyed to an ExpressionType. It can return every key or an evaluated
 * list in which only Value-type entries keep their text.
 */
using Quest.Analytics.Model.Enums;
using System.Collections.Generic;

namespace Quest.Analytics.Model
{
    public class ExpressionValue
    {
        #region ==Constructors==
        public ExpressionValue()
        { this.ExpressionList = new Dictionary<string, ExpressionType>(); }

        /// <summary>
        /// Stores the given dictionary itself, not a copy, so changes made through either reference
        /// are seen by both.
        /// </summary>
        public ExpressionValue(Dictionary<string, ExpressionType> el)
        { this.ExpressionList = el; }
        #endregion==Constructors==

        #region ==Variables==
        public Dictionary<string, ExpressionType> ExpressionList;
        #endregion ==Variables==

        #region ==Functions==

        /// <summary>
        /// Gives one item per entry in the dictionary's enumeration order. Value entries keep their
        /// text and all others become an empty string.
        /// </summary>
        public List<string> GetEvaluatedExpressoinList()
        {
            List<string> retSelectCondList = new List<string>();
            foreach (var x in ExpressionList)
            {
                retSelectCondList.Add(Evaluates(x.Key, x.Value));
            }
            return retSelectCondList;
        }

        public List<string> GetExpressionList()
        {
            List<string> retSelectCondList = new List<string>();
            foreach (var x in ExpressionList)
            {
                retSelectCondList.Add(x.Key);
            }
            return retSelectCondList;
        }

        string Evaluates(string e, ExpressionType eType)
        {
            if (eType == ExpressionType.Value)
                return e;
            else return "";
        }

        /// <summary>
        /// Dictionary.Add throws on a null item or on a key that is already present, including one
        /// added earlier.
        /// </summary>
        public void PopulateList(List<string> lst)
        {
            for (int i = 0; i < lst.Count; i++)
            {
                this.ExpressionList.Add(lst[i], ExpressionType.Value);
            }
        }
        #endregion ==Functions==
    }
}
