/*
 * Extends a DataStep with its own list of fact columns and layers that list onto each base
 * operation. Load, GetXml, Copy and Compare call the DataStep version first and then deal with the
 * columns. Clone and Copy both fill the step with freshly cloned FactColumn objects, so a clone or
 * copy does not share column instances with its source. Global-variable edits and lookups are
 * passed straight to the column list.
 */
using System;
using Quest.Analytics.Utils;
using System.Xml;
using Quest.Talsaro.Logger;

namespace Quest.Analytics.Model
{
    public class DataSourceStep : DataStep, ICloneable
    {
        private MirandaList<FactColumn> m_FactColumnsSourceConfigured;
        public MirandaList<FactColumn> FactColumnsSourceConfigured
        {
            get { return m_FactColumnsSourceConfigured; }
            set { m_FactColumnsSourceConfigured = value; }
        }

        /// <summary>
        /// Starting with an empty list lets GetXml, Compare and Clone iterate it without a null
        /// check.
        /// </summary>
        public DataSourceStep()
            : base()
        {
            m_FactColumnsSourceConfigured = new MirandaList<FactColumn>();
        }

        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone alone would leave both steps pointing at one list. Swapping in a new
        /// list of cloned columns makes the clone independent. As an explicit interface member,
        /// this is reached only through an ICloneable reference.
        /// </summary>
        object ICloneable.Clone()
        {
            DataSourceStep clone = (DataSourceStep)this.MemberwiseClone();
            clone.FactColumnsSourceConfigured = new MirandaList<FactColumn>();
            foreach (FactColumn column in FactColumnsSourceConfigured)
            {
                clone.FactColumnsSourceConfigured.Add((FactColumn)column.Clone());
            }
            return clone;
        }

        #endregion

        /// <summary>
        /// Column lists are compared only when the base comparison succeeds. ds must be a
        /// DataSourceStep for the cast to work.
        /// </summary>
        public override bool Compare(DataStep ds, bool OnlyMD)
        {
            bool result = base.Compare(ds, OnlyMD);
            if (result)
            {
                result = this.FactColumnsSourceConfigured.Compare(((DataSourceStep)ds).FactColumnsSourceConfigured);
            }
            return result;
        }

        public override void Copy(DataStep sourceDS, bool OnlyDataAttributes)
        {
            base.Copy(sourceDS, OnlyDataAttributes);
            // Rebuilds the list with cloned columns, so after Copy each step has its own column
            // list.
            MirandaList<FactColumn> sourceColumns = ((DataSourceStep)sourceDS).FactColumnsSourceConfigured;
            this.FactColumnsSourceConfigured = new MirandaList<FactColumn>();
            foreach (FactColumn column in sourceColumns)
            {
                this.FactColumnsSourceConfigured.Add((FactColumn)column.Clone());
            }
        }

        /// <summary>
        /// ParentDataSet must be non-null once base.Load returns, because its Name is stamped on
        /// each column.
        /// </summary>
        public override void Load(XmlElement xmlEleDataSource)
        {
            base.Load(xmlEleDataSource);
            if (xmlEleDataSource.SelectNodes("./FactColumnsSourceConfigured/Column") != null)
            {
                // Any columns already held are discarded and replaced by exactly those listed in
                // the XML.
                this.FactColumnsSourceConfigured = new MirandaList<FactColumn>();
                XmlNodeList FactColumnsSourceConfigured = xmlEleDataSource.SelectNodes("./FactColumnsSourceConfigured/Column");
                foreach (XmlNode nodeColumn in FactColumnsSourceConfigured)
                {
                    // FactColumn.NewFactColumn receives the column's CalcType attribute.
                    // ParentFactName is set before Load so the column already knows its parent
                    // while loading.
                    FactColumn factColumn = FactColumn.NewFactColumn(((XmlElement)nodeColumn).Attributes["CalcType"]);
                    factColumn.ParentFactName = ParentDataSet.Name;
                    factColumn.Load((XmlElement)nodeColumn);
                    this.FactColumnsSourceConfigured.Add(factColumn);
                }
            }
        }

        public override XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement root = base.GetXml(xDoc);

            // The wrapper element is appended even when the list is empty, so this method's output
            // always has the child that Load looks for.
            XmlElement eleColumnSourceConfigured = xDoc.CreateElement("FactColumnsSourceConfigured");
            foreach (FactColumn column in FactColumnsSourceConfigured)
            {
                XmlElement eleColumn = column.GetXml(xDoc);
                eleColumnSourceConfigured.AppendChild(eleColumn);
            }
            root.AppendChild(eleColumnSourceConfigured);
            return root;
        }

        /// <summary>
        /// Does nothing for this step type.
        /// </summary>
        public override void ProcessOnParentModify()
        {

        }


        public override void UpdateStepOnEditGlobalVarable(GlobalVariable oldGV, GlobalVariable newGV)
        {
            this.FactColumnsSourceConfigured.UpdateColumnOnEditGlobalVariable(oldGV, newGV);           
        }

        /// <summary>
        /// Returns true when FactColumnsWithInvalidExpressions reports at least one column for gV.
        /// </summary>
        public override bool ContainsGlobalVariableReference(GlobalVariable gV)
        {
            return this.FactColumnsSourceConfigured.FactColumnsWithInvalidExpressions(gV).Count > 0;
        }
    }
}
