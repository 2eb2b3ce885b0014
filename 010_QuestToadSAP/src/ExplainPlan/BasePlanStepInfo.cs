/*
 * Plan steps keep their values in a dictionary keyed by property name and turn themselves into XML
 * by filling a format string that each subclass supplies. ToPlanXml first calls BeforeFormatXml,
 * so a subclass can rewrite stored values, for example with EncodeCData, before they are read. It
 * then reads the values in the order given by PropertiesForGenerateXml. Steps form a tree through
 * Parent and Children. AddProperty only inserts new names and SetValue only updates existing ones,
 * so a name must be added before it can be set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Quest.Toad.SAP.ExplainPlan
{
    public abstract class PlanBase
    {
        internal const string C_Enter = "\r\n";

        public virtual bool IsEmptyData(object obj)
        {
            var isEmpty = false;
            // Empty means null, DBNull, or a value equal to the empty string; a string holding a
            // single space is not empty.
            if (obj == null || obj is System.DBNull || obj.Equals(string.Empty))
            {
                isEmpty = true;
            }
            return isEmpty;
        }
    }

    public abstract class BasePlanStepInfo : PlanBase, IPlanXMlAction
    {
        protected const string C_ChildrenNodes = "ChildrenNodes";

        protected readonly Dictionary<string, object> fPropertyList = new Dictionary<string, object>();

        public BasePlanStepInfo()
        {
            Children = new PlanInfoListCollection();
            Parent = null;
        }

        public abstract string[] AllProperty { get; }

        public BasePlanStepInfo Parent { get; set; }

        public PlanInfoListCollection Children { get; private set; }

        public BasePlanStepInfo RootParent
        {
            get
            {
                // The walk starts at Parent, not at this step, so a step with no parent returns
                // null rather than itself. For a chain C to B to A, where A has no parent,
                // C.RootParent returns A.
                var pRoot = Parent;
                while (pRoot != null)
                {
                    if (pRoot.Parent == null)
                    {
                        break;
                    }
                    pRoot = pRoot.Parent;
                }
                return pRoot;
            }
        }

        protected abstract string PlanFormatXml { get; }

        public virtual string[] PropertiesForGenerateXml
        {
            get { return AllProperty; }
        }

        public virtual string ToPlanXml()
        {
            var xmlText = new System.Text.StringBuilder();
            BeforeFormatXml();
            // Value i fills placeholder {i} in PlanFormatXml, so the order of
            // PropertiesForGenerateXml must match the placeholders in the format.
            var values = new object[PropertiesForGenerateXml.Length];

            for (var i = 0; i < PropertiesForGenerateXml.Length; i++)
            {
                var propertyName = PropertiesForGenerateXml[i];
                // The dictionary indexer throws KeyNotFoundException if a listed property was
                // never added with AddProperty.
                values[i] = fPropertyList[propertyName];
            }

            // AppendFormat throws FormatException if the format uses a placeholder index at or
            // beyond the number of values.
            xmlText.AppendFormat(PlanFormatXml, values);
            return xmlText.ToString();
        }

        protected abstract void BeforeFormatXml();

        protected object ConvertToValidCDATAValue(object obj)
        {
            if (IsEmptyData(obj))
            {
                // Empty input is replaced by a single space, so IsEmptyData never reports the
                // result as empty.
                obj = " ";
            }
            return obj;
        }

        protected string EncodeCData(object obj)
        {
            // Text is HTML-encoded, so for example "a<b" becomes "a&lt;b".
            return HttpUtility.HtmlEncode(ConvertToValidCDATAValue(obj) != null ? ConvertToValidCDATAValue(obj).ToString() : "");
        }

        public override string ToString()
        {
            // Only properties from AllProperty that have been added are listed, in AllProperty
            // order. For example, "Name=T1; Cost=5; " keeps its trailing separator.
            var info = this.AllProperty.Where(property => fPropertyList.ContainsKey(property));
            return info.Aggregate(string.Empty, (current, property) => current + string.Format("{0}={1}; ", property, fPropertyList[property]));
        }

        public bool AddProperty(string aPropertyName, object aValue)
        {
            var isValid = false;
            // A duplicate name returns false and keeps the earlier value.
            if (!fPropertyList.ContainsKey(aPropertyName))
            {
                fPropertyList.Add(aPropertyName, aValue);
                isValid = true;
            }
            return isValid;
        }

        public object GetValue(string aPropertyName)
        {
            // A missing name and a stored null both return null, so the result alone cannot tell
            // them apart.
            object value = null;
            if (fPropertyList.ContainsKey(aPropertyName))
            {
                value = fPropertyList[aPropertyName];
            }
            return value;
        }

        public bool SetValue(string aPropertyName, object aValue)
        {
            var isValid = false;
            // An unknown name returns false and is not added.
            if (fPropertyList.ContainsKey(aPropertyName))
            {
                fPropertyList[aPropertyName] = aValue;
                isValid = true;
            }
            return isValid;
        }
    }
}
