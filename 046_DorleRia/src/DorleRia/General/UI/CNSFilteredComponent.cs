/*
 * Adapts a schema-layer filter component to DevExpress's IFilteredComponent so the DevExpress
 * filter editor can work on it. Construction wraps each PL filter column in a FilterColumnUI and
 * keeps them in a collection, which CreateFilterColumnCollection returns. ApplyDefaultClause
 * converts a PL criteria tree through CriteriaOperatorConverter and stores it as RowCriteria.
 */
using System;
using DevExpress.XtraEditors.Filtering;
using DevExpress.Data.Filtering;
using System.Runtime;

namespace DorleRia.General.UI {
	public class ExtractDDLOptions : CNSOptions {
		public ExtractDDLOptions() {
		}
	}

	public class CNSFilteredComponent:IFilteredComponent { 

		private DorleRia.Schema.Common.PlInterfaces.IFilterComponent m_FilterComponentPL;
		private FilterColumnCollection m_DXFilterColumnCollection = null;
		private CriteriaOperator m_DXGroupOperator = null;

		/// <summary>
		/// The component must not be null, because Init immediately enumerates its
		/// FilterColumnCollection.
		/// </summary>
		public CNSFilteredComponent(DorleRia.Schema.Common.PlInterfaces.IFilterComponent component) {
			this.m_FilterComponentPL = component;
			Init();
		}

		public void Init() {
			this.ApplyColumnCollection();
		}
		
		public DorleRia.Schema.Common.PlInterfaces.IFilterComponent FilterComponentPL {
			get { return m_FilterComponentPL;} 
			set { m_FilterComponentPL = value;} 
		}

		/// <summary>
		/// Builds a fresh collection on each call, so calling it again, for example after assigning
		/// FilterComponentPL, replaces the columns rather than appending to them.
		/// </summary>
		public void ApplyColumnCollection() {
			this.m_DXFilterColumnCollection = new FilterColumnCollection();

			foreach (DorleRia.Schema.Common.PlInterfaces.IFilterColumn filterColum in m_FilterComponentPL.FilterColumnCollection) {
				FilterColumnUI DXFColumn = new FilterColumnUI(filterColum);
				this.m_DXFilterColumnCollection.Add(DXFColumn);
			}
		}

		public void ApplyDefaultClause(DorleRia.Schema.Common.PlInterfaces.CriteriaOperator plCriteria) {
			m_DXGroupOperator = CriteriaOperatorConverter.ToDXCriteriaOperator(plCriteria);
		}

		public void UIClauseToPLClause(CriteriaOperator DXCriteria) {
		}

		public IBoundPropertyCollection CreateFilterColumnCollection() {
			return this.m_DXFilterColumnCollection; 
		}
		
        #region IFilteredComponentBase Members

        public CriteriaOperator RowCriteria {
            get { return m_DXGroupOperator; }
            set { m_DXGroupOperator = value; }
        }

        /// <summary>
        /// Both events drop their handlers, so subscribers are never notified of changes.
        /// </summary>
        event EventHandler DevExpress.Data.Filtering.IFilteredComponentBase.RowFilterChanged {
            add {}
            remove {}
        }

        event EventHandler DevExpress.Data.Filtering.IFilteredComponentBase.PropertiesChanged {
            add {}
            remove {}
        }

        #endregion
    }
}
