using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;
using System.Drawing;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.XtraEditors.Controls;

namespace DorleRia.General.UI
{
    /// <summary>
    /// Adapts a plugin IFilterColumn to the DevExpress filter control. Every property reads the
    /// wrapped column on each call, so changes to it appear on the next read.
    /// </summary>
    public class FilterColumnUI : FilterColumn
    {
        private IFilterColumn m_FilterColumnPL;
        /// <summary>
        /// This starts false, so Select combo boxes stay empty until AllowGatherInfo is set.
        /// </summary>
        private bool bAllowLookUp = false;

        /// <summary>
        /// The argument is not checked, so a null makes every overridden property throw
        /// NullReferenceException when read.
        /// </summary>
        public FilterColumnUI( IFilterColumn FilterColumnPL)
        {
            this.m_FilterColumnPL = FilterColumnPL;

        }
        /// <summary>
        /// Converts from plugin clause class to DX clause clas.
        /// </summary>
        public override FilterColumnClauseClass ClauseClass
        {
            get
            {
                // Select is reported as Blob. Unlisted values fall back to Generic instead of
                // throwing, unlike the operator converters.
                switch (m_FilterColumnPL.ClauseClass)
                {

                    case DorleRia.Schema.Common.PlInterfaces.FilterColumnClauseType.DateTime: return FilterColumnClauseClass.DateTime;
                    case DorleRia.Schema.Common.PlInterfaces.FilterColumnClauseType.Generic: return FilterColumnClauseClass.Generic;
                    case DorleRia.Schema.Common.PlInterfaces.FilterColumnClauseType.String: return FilterColumnClauseClass.String;
                    case DorleRia.Schema.Common.PlInterfaces.FilterColumnClauseType.Select: return FilterColumnClauseClass.Blob;

                }

                return FilterColumnClauseClass.Generic;
            }
        }
        /// <summary>
        /// Returns caption for filter column.
        /// </summary>
        public override string ColumnCaption
        {
            get { return m_FilterColumnPL.ColumnCaption; }
        }
        /// <summary>
        /// Returns the editor to be used for given column.
        /// </summary>
        public override DevExpress.XtraEditors.Repository.RepositoryItem ColumnEditor
        {
            get
            {
                // Check order decides the editor. A DateTime column gets a date editor even if its
                // clause class is Select, and a Select column gets a combo box even if typed bool.
                if (m_FilterColumnPL.ColumnType == (typeof(System.DateTime)))
                    return new RepositoryItemDateEdit();

                // for selects show combo box
                if (FilterColumnClauseType.Select.Equals(m_FilterColumnPL.ClauseClass))
                {
                    // A new editor is built on every read, so AllowGatherInfo must be set before
                    // the control asks for it.
                    RepositoryItemComboBox cmb = new RepositoryItemComboBox();

                    // if gathering info required and column items are known show drop down.
                    if (AllowGatherInfo && m_FilterColumnPL.ColumnItems != null)
                        cmb.Items.AddRange(m_FilterColumnPL.ColumnItems);

                    // Typing is disabled, so values can only come from the listed items.
                    cmb.TextEditStyle = TextEditStyles.DisableTextEditor;

                    return cmb;
                }

                if (m_FilterColumnPL.ColumnType == typeof(bool))
                    return new RepositoryItemCheckEdit();



                return new RepositoryItemTextEdit();
            }
        }
        /// <summary>
        /// Returns the data type of filtered column
        /// </summary>
        public override Type ColumnType
        {
            get { return m_FilterColumnPL.ColumnType; }
        }
        /// <summary>
        /// Field name to be used for filter--
        /// </summary>
        public override string FieldName
        {
            get { return m_FilterColumnPL.FieldName; }
        }
        /// <summary>
        /// If gathering infomration required then lookup can be done.
        /// </summary>
        public bool AllowGatherInfo
        {
            get { return bAllowLookUp; }
            set { bAllowLookUp = value; }
        }
        /// <summary>
        /// Returns image for filter column.
        /// </summary>
		public override Image Image
		{
			get { return m_FilterColumnPL.Image as Image; }
		}


    }
}
