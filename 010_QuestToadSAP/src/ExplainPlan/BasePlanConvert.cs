using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Quest.Toad.SAP.ExplainPlan
{
    /// <summary>
    /// SAP 基礎的PLAN計畫樹狀結構類別
    /// </summary>
    public abstract class BasePlanConvert : PlanBase, IPlanXMlAction
    {
        /// <summary>
        /// 全部計畫步驟
        /// </summary>
        protected PlanInfoListCollection fChildren = new PlanInfoListCollection();

        /// <summary>
        /// Initializes a new instance of the <see cref="BasePlanConvert" /> class.
        /// </summary>
        protected BasePlanConvert()
        {
        }

        /// <summary>
        /// 第一層子結構
        /// </summary>
        /// <value>The children.</value>
        public PlanInfoListCollection Children
        {
            get
            {
                return fChildren;
            }
        }

        /// <summary>
        /// Inserts the plan root.
        /// </summary>
        /// <param name="aOldXML">a old XML.</param>
        /// <returns>System.String.</returns>
        protected string InsertPlanRoot(string aOldXML)
        {
            string retValue = string.Empty;
            // All step XML is wrapped in one root element so that the result parses as a single
            // document.
            retValue = "<ExplainPlan><PlanElements>\r\n" + aOldXML + "\r\n</PlanElements></ExplainPlan>";
            return retValue;
        }

        /// <summary>
        /// 去除空的CDATA
        /// </summary>
        /// <param name="aXML">a XML.</param>
        /// <returns>System.String.</returns>
        protected string RemoveEmptyCDATA(string aXML)
        {
            string retValue = aXML;
            // If the XML fails to parse, the input is returned unchanged instead of throwing.
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(aXML);
                if (doc.FirstChild != null)
                {
                    RemoveEmptyCDATA(doc.FirstChild);
                }
                retValue = doc.OuterXml;
            }
            catch (Exception)
            {
            }
            return retValue;
        }

        /// <summary>
        /// Removes the empty CDATA.
        /// </summary>
        /// <param name="aPNode">a p node.</param>
        protected void RemoveEmptyCDATA(XmlNode aPNode)
        {
            // A child is removed while ChildNodes is being enumerated. XmlNodeList can then skip
            // the sibling that follows a removed node.
            foreach (XmlNode aNode in aPNode.ChildNodes)
            {
                if(aNode.NodeType == XmlNodeType.CDATA ||
                   aNode.NodeType == XmlNodeType.Text)
                {
                    // Text that is only whitespace counts as empty, so line breaks added by the
                    // templates are removed together with empty CDATA.
                    if (string.IsNullOrEmpty(aNode.Value.Trim()))
                    {
                        aPNode.RemoveChild(aNode);
                    }
                }
                if (aNode.HasChildNodes)
                {
                    RemoveEmptyCDATA(aNode);
                }
            }
        }

        /// <summary>
        /// To the plan XML.
        /// </summary>
        /// <returns>System.String.</returns>
        public virtual string ToPlanXml()
        {
            string result = string.Empty;
        
            if (fChildren.Count > 0)
            {
                // Only the first step is rendered here. Subclasses override this to render every
                // root step.
                result = RemoveEmptyCDATA(InsertPlanRoot(Children[0].ToPlanXml()));
            }
            return result;

        }
        #region 幫助函式

        /// <summary>
        /// Finds the element.
        /// </summary>
        /// <param name="aParent">a parent.</param>
        /// <param name="aTagName">Name of a tag.</param>
        /// <returns>XmlNode.</returns>
        protected XmlNode FindElement(XmlElement aParent, string aTagName)
        {
            XmlNode aResult = null;
            if (aParent != null)
            {
                // GetElementsByTagName searches all descendants, unlike the XmlNode overload,
                // which looks only at direct children.
                XmlNodeList aNodeList = aParent.GetElementsByTagName(aTagName);
                if (aNodeList.Count > 0)
                {
                    aResult = aNodeList[0];
                }
            }
            return aResult;
        }

        /// <summary>
        /// Finds the element.
        /// </summary>
        /// <param name="aParent">a parent.</param>
        /// <param name="aTagName">Name of a tag.</param>
        /// <returns>XmlNode.</returns>
        protected XmlNode FindElement(XmlNode aParent, string aTagName)
        {
            XmlNode value = null;
            List<XmlNode> aResult = FindElements(aParent, aTagName);
            if (aResult.Count > 0)
            {
                value = aResult[0];
            }
            return value;
        }

        /// <summary>
        /// Finds the elements.
        /// </summary>
        /// <param name="aParent">a parent.</param>
        /// <param name="aTagName">Name of a tag.</param>
        /// <returns>List{XmlNode}.</returns>
        protected List<XmlNode> FindElements(XmlNode aParent, string aTagName)
        {
             // Only direct children are matched, and the name match is exact and case sensitive.
             // aParent must not be null.
             return aParent.ChildNodes.Cast<XmlNode>().Where(tempNode => (tempNode.Name == aTagName)).ToList();
        }
        #endregion
    }
}
