/*
 * Turns the XML showplan output of a Sybase ASE server into a flat list of plan steps linked by id
 * and parent id, and renders that tree back as plan XML. LoadFromDataTable joins the result rows,
 * cuts out each <query>…</query> block and hands its Emit element to LoadStep, which records one
 * step per operator and recurses into child operators, numbering steps with a shared counter.
 * Every step goes into the inherited fChildren list, and steps loaded with parent id 0 get no
 * Parent. ToPlanXml returns ErrorXml when set, otherwise the XML of the parentless steps wrapped
 * in the common plan root.
 */
using System;
using System.Linq;
using System.Data;
using System.Xml;

namespace Quest.Toad.SAP.ExplainPlan
{
    /// <summary>
    /// Sybase SAP的 Explain Plan 資訊
    /// </summary>
    public class SybasePlan : BasePlanConvert
    {
        /// <summary>
        /// Loads from data table.
        /// </summary>
        /// <param name="dt">a data table.</param>
        public void LoadFromDataTable(DataTable dt)
        {
            int xmlIndex = -1;
            int xmlIndexEnd = -1;
            string C_XML_BEGIN = "<query";
            string C_XML_END = "</query>";

            string pConnectInfoXML = string.Empty;
            string retValue = string.Empty;

            // The first column of every row is joined in order, so a plan split across rows is
            // searched as one string; an empty table gives an empty string and no steps.
            retValue = dt.Rows.Cast<DataRow>().Aggregate(retValue, (current, row) => current + row[0]);
            int pID = 0;
            int pPID = 0;
            while (true)
            {
                // Each search starts one character after the previous <query match, so blocks are
                // found in order; the loop stops once no further opening tag, or no closing tag
                // after it, is found.
                xmlIndex = retValue.IndexOf(C_XML_BEGIN, xmlIndex + 1);
                if (xmlIndex != -1)
                {
                    xmlIndexEnd = retValue.IndexOf(C_XML_END, xmlIndex);
                }

                if (xmlIndex == -1 || xmlIndexEnd == -1)
                {
                    break;
                }

                // The extra +1 takes one character past "</query>", when there is one. LoadXml accepts it when that
                // character is a line break or whitespace.
                pConnectInfoXML = retValue.Substring(xmlIndex, Math.Min(xmlIndexEnd - xmlIndex + C_XML_END.Length + 1, retValue.Length - xmlIndex));

                // Math.Min above caps the slice at the end of the string: for
                // '<query><Emit/></query>' alone, start 0 and end 14 give 14 + 8 + 1 = 23, capped
                // to the 22 characters left.
                XmlDocument doc = new XmlDocument();
                // LoadXml throws on a malformed block; the exception leaves this method, and steps
                // from earlier blocks stay in the list.
                doc.LoadXml(pConnectInfoXML);
                XmlElement root = doc.DocumentElement;
                // root is an XmlElement, so this FindElement overload searches all descendants via
                // GetElementsByTagName and takes the first Emit in document order; inside LoadStep
                // the XmlNode overload looks only at direct children.
                XmlNode rootNode = FindElement(root, "Emit");

                // Each block's Emit step takes the next id and parent 0, so it becomes a root; the
                // counter is shared through ref, so ids stay unique across blocks: an Emit with
                // two leaf child operators uses 1, 2 and 3, and the next block's Emit gets 4.
                pID = pID + 1;
                pPID = 0;
                if (rootNode != null)
                {
                    LoadStep(ref pID, pPID, rootNode);
                }
            }
        }

        /// <summary>
        /// Loads the step.
        /// </summary>
        /// <param name="aID">a ID.</param>
        /// <param name="aPID">a PID.</param>
        /// <param name="aOperationNode">a operation node.</param>
        private void LoadStep(ref int aID, int aPID, XmlNode aOperationNode)
        {
            // Each property is read from the operator's own direct child elements and stored as
            // null when missing, so every step carries the same keys whatever the XML holds.
            // childCount comes from arity and stays 0 when it is absent or not a number, which
            // stops recursion.
            int childCount = 0;
            object value = null;
            XmlNode tempNode = null;
            XmlNode tempEstNode = null;

            BasePlanStepInfo pStep = new SybasePlanStepInfo();
            pStep.AddProperty(SybasePlanStepInfo.C_ID, aID);
            pStep.AddProperty(SybasePlanStepInfo.C_Pid, aPID);

            // The operator's element name becomes the operation, e.g. Emit for each block's top
            // step.
            pStep.AddProperty(SybasePlanStepInfo.C_Operation, aOperationNode.Name);

            //arity 代表子節點數
            tempNode = FindElement(aOperationNode, SybasePlanStepInfo.C_XML_ChildCount);
            value = null;
            if (tempNode != null)
            {
                int.TryParse(tempNode.InnerText, out childCount);
                value = tempNode.InnerText;
            }
            pStep.AddProperty(SybasePlanStepInfo.C_XML_ChildCount, value);


            tempNode = FindElement(aOperationNode, SybasePlanStepInfo.C_XML_DBObjName);
            value = null;
            if (tempNode != null)
            {
                value = tempNode.InnerText;
            }
            pStep.AddProperty(SybasePlanStepInfo.C_XML_DBObjName, value);


            tempNode = FindElement(aOperationNode, SybasePlanStepInfo.C_XML_DBAlias);
            value = null;
            if (tempNode != null)
            {
                value = tempNode.InnerText;
            }            
            pStep.AddProperty(SybasePlanStepInfo.C_XML_DBAlias, value);


            tempNode = FindElement(aOperationNode, SybasePlanStepInfo.C_XML_IndexName);
            value = null;
            if (tempNode != null)
            {
                value = tempNode.InnerText;
            }            
            pStep.AddProperty(SybasePlanStepInfo.C_XML_IndexName, value);


            tempNode = FindElement(aOperationNode, SybasePlanStepInfo.C_XML_Order);
            value = null;
            if (tempNode != null)
            {
                value = tempNode.InnerText;
            }
            pStep.AddProperty(SybasePlanStepInfo.C_XML_Order, value);

            // Estimates come from inside the est child: lio, pio, rowCnt and rowSz are read from
            // it and stored as null when the value is absent.
            tempEstNode = FindElement(aOperationNode, SybasePlanStepInfo.C_XML_Est);

            tempNode = FindElement(tempEstNode, SybasePlanStepInfo.C_XML_EstLogicalIO);
            value = null;
            if (tempEstNode != null &&
                tempNode != null)
            {
                value = tempNode.InnerText;
            }
            pStep.AddProperty(SybasePlanStepInfo.C_XML_EstLogicalIO, value);

            tempNode = FindElement(tempEstNode, SybasePlanStepInfo.C_XML_EstPhysicalIO);
            value = null;
            if (tempEstNode != null &&
                tempNode != null)
            {
                value = tempNode.InnerText;
            }            
            pStep.AddProperty(SybasePlanStepInfo.C_XML_EstPhysicalIO, value);

            tempNode = FindElement(tempEstNode, SybasePlanStepInfo.C_XML_EstRowCount);
            value = null;
            if (tempEstNode != null &&
                tempNode != null)
            {
                value = tempNode.InnerText;
            }            
            pStep.AddProperty(SybasePlanStepInfo.C_XML_EstRowCount, value);

            tempNode = FindElement(tempEstNode, SybasePlanStepInfo.C_XML_EstRowSize);
            value = null;
            if (tempEstNode != null &&
                tempNode != null)
            {
                value = tempNode.InnerText;
            }            
            pStep.AddProperty(SybasePlanStepInfo.C_XML_EstRowSize, value);

            tempNode = FindElement(aOperationNode, SybasePlanStepInfo.C_XML_ScanOrder);
            value = null;
            if (tempNode != null)
            {
                value = tempNode.InnerText;
            }
            pStep.AddProperty(SybasePlanStepInfo.C_XML_ScanOrder, value);

            tempNode = FindElement(aOperationNode, SybasePlanStepInfo.C_XML_ScanType);
            value = null;
            if (tempNode != null)
            {
                value = tempNode.InnerText;
            }
            pStep.AddProperty(SybasePlanStepInfo.C_XML_ScanType, value);

            tempNode = FindElement(aOperationNode, SybasePlanStepInfo.C_XML_ScanPositioning);
            value = null;
            if (tempNode != null)
            {
                value = tempNode.InnerText;
            }
            pStep.AddProperty(SybasePlanStepInfo.C_XML_ScanPositioning, value);

            tempNode = FindElement(aOperationNode, SybasePlanStepInfo.C_XML_ScanCoverage);
            value = null;
            if (tempNode != null)
            {
                value = tempNode.InnerText;
            }
            pStep.AddProperty(SybasePlanStepInfo.C_XML_ScanCoverage, value);

            tempNode = FindElement(aOperationNode, SybasePlanStepInfo.C_XML_IdxIOSize);
            value = null;
            if (tempNode != null)
            {
                value = tempNode.InnerText;
            }
            pStep.AddProperty(SybasePlanStepInfo.C_XML_IdxIOSize, value);

            tempNode = FindElement(aOperationNode, SybasePlanStepInfo.C_XML_IdxBufReplStrategy);
            value = null;
            if (tempNode != null)
            {
                value = tempNode.InnerText;
            }
            pStep.AddProperty(SybasePlanStepInfo.C_XML_IdxBufReplStrategy, value);

            // These keys have no source in the operator XML and are always stored as null, which
            // keeps them present for the grid and PlanFormatXml.
            pStep.AddProperty(SybasePlanStepInfo.C_PlanVersion, null);
            pStep.AddProperty(SybasePlanStepInfo.C_PlanStatementNum, null);
            pStep.AddProperty(SybasePlanStepInfo.C_LineNum, null);
            pStep.AddProperty(SybasePlanStepInfo.C_TotalLogicalIO, null);
            pStep.AddProperty(SybasePlanStepInfo.C_TotalPhysicalIO, null);
            pStep.AddProperty(SybasePlanStepInfo.C_CPUCost, null);
            pStep.AddProperty(SybasePlanStepInfo.C_NumberofThreads, null);
            pStep.AddProperty(SybasePlanStepInfo.C_AuxiliaryScan, null);
            pStep.AddProperty(SybasePlanStepInfo.C_OptTimeMS, null);
            pStep.AddProperty(SybasePlanStepInfo.C_OptTimetoFirstPlanMS, null);
            pStep.AddProperty(SybasePlanStepInfo.C_PlanEvaluated, null);
            pStep.AddProperty(SybasePlanStepInfo.C_PlanValid, null);
            pStep.AddProperty(SybasePlanStepInfo.C_ProcCacheByte, null);


            // The step is added to the flat list before its children are loaded, so a child's
            // parent lookup below finds an already-stored step.
            fChildren.Add(pStep);
            //建立父子結構關係
            if (aPID != 0)
            {
                // The probe carries only an id, which is what SybasePlanStepInfo.Equals compares,
                // so the parent is matched by id; the step is then linked both ways through Parent
                // and the parent's Children.
                BasePlanStepInfo search = new SybasePlanStepInfo();
                search.AddProperty(SybasePlanStepInfo.C_ID, aPID);
                int index = fChildren.IndexOf(search);
                if (index != -1)
                {
                    pStep.Parent = fChildren[index];
                    fChildren[index].Children.Add(pStep);
                }
            }

            if (childCount > 0)
            {
                // aPID is set to this step's id before the loop while aID advances by ref, so
                // every child operator gets this step as parent and the next free id; e.g. step 2
                // with two leaf child operators gives them ids 3 and 4, both with parent 2.
                aPID = aID;
                //取得下一層的內容
                for (int i = 0; i < aOperationNode.ChildNodes.Count; i++)
                {                        
                    tempNode = aOperationNode.ChildNodes[i];
                    if (tempNode != null)
                    {
                        // Only child elements that have their own direct VA child count as
                        // operators; property elements such as arity or est are skipped.
                        tempEstNode = FindElement(tempNode, SybasePlanStepInfo.C_XML_Order);
                        if (tempEstNode != null)
                        {
                            aID = aID + 1;
                            LoadStep(ref aID, aPID, tempNode);                                
                        }
                    }                        
                }
            }
        }

        /// <summary>
        /// Set by SybaseExplain when the XML path fails or is rejected by the server; a non-empty
        /// value takes precedence over the steps in ToPlanXml.
        /// </summary>
        public string ErrorXml { get; set; }

        /// <summary>
        /// To plan xml.
        /// </summary>
        /// <returns>System.String.</returns>
        public override string ToPlanXml()
        {

            if (!string.IsNullOrEmpty(ErrorXml))
            {
                return ErrorXml;
            }

            // Only steps without a Parent are rendered here; each one's XML includes its
            // descendants through its Children, so nested steps are not repeated. The pieces are
            // joined with C_Enter, wrapped in the ExplainPlan/PlanElements root and stripped of
            // whitespace-only text and CDATA nodes, and if that XML cannot be parsed
            // RemoveEmptyCDATA returns it unchanged.
            string retValue = Children.Where(step => step.Parent == null).Aggregate(string.Empty, (current, step) => current + (step.ToPlanXml() + C_Enter));
            retValue = RemoveEmptyCDATA(InsertPlanRoot(retValue));
            return retValue;
        }
    }

}
