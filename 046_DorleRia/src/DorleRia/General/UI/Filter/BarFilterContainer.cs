/*
 * Shows filter choices as check items inside a DevExpress bar container and keeps them in step
 * with a FilterObjects set. UpdateControl raises ChangeSourceList so a handler can fill the shared
 * list, then rebuilds the links from the visible items. ApplyChanges copies the check marks into a
 * FilterObjects, and IsFilterChanged compares the list against one. GetFilterState sums up the
 * check marks. That summary goes out through ChangeCheckState when the database indicator changes
 * or a difference is found, and through OnButtonClick after Select all.
 */
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DorleRia.General.SysInterfaces;
using DorleRia.General.UI.SchemaCompareBase;
using DorleRia.Schema.Common.PlInterfaces;


namespace DorleRia.General.UI.Filter
{
	public class BarFilterContainer : BarLinkContainerItem, IFilterPanel
	{
		/// <summary>
		/// Database indicator the list was last filled for; it starts at 0 and is changed through
		/// FilledForDB.
		/// </summary>
		private DBInd m_FilledForDB;
		private ArrayList m_SourceList;
		/// <summary>
		/// Toggle flag read by ReverseCheckAll; CheckAll sets it to true.
		/// </summary>
		private bool m_AllChecked;

		public BarFilterContainer()
			: base()
		{
			m_SourceList = new ArrayList();
			m_FilledForDB = 0;
		}

		#region IFilterPanel Members

		public ArrayList DataSource
		{
			get{return m_SourceList;}
			set{}
		}

		/// <summary>
		/// Does nothing when no ChangeSourceList handler is attached. Tag carries the container's
		/// own list object, so the handler fills that list in place and ApplyToIt then shows
		/// whatever it left there.
		/// </summary>
		public void UpdateControl()
		{
			if (ChangeSourceList != null)
			{
				FilterEventArgs args = new FilterEventArgs();
				args.FilledForDB = FilledForDB;
				args.Tag = DataSource;

				ChangeSourceList(this, args);
				ApplyToIt();
			}
		}

		void ApplyToIt()
		{
			// Clearing first makes each update rebuild the links instead of appending to those
			// from an earlier call.
			ClearLinks();

			// The Select all button goes first and is added for any non-empty list, even one whose
			// items are all hidden.
			if (DataSource.Count > 0)
				AddSelectAllButton();
			
			foreach (IFilterItem item in DataSource)
			{
				if (item.IsItemVisible)
				{
					// Visible items must be BarFilterItem instances, since the cast throws for any
					// other IFilterItem.
					BarFilterItem barItem = (BarFilterItem)item;
					barItem.Caption = item.FilterName;
					barItem.Manager = Manager;
					barItem.Glyph = item.FilterImage;
					// Keeps the submenu open so several items can be toggled in one visit.
					barItem.CloseSubMenuOnClick = false;
					barItem.Checked = item.IsItemChecked;

					
					AddItem(barItem);
				}
			}
		}

		private void AddSelectAllButton()
		{
			BarButtonItem barItem = new BarButtonItem();
			
			barItem.Caption = "&Select all";
			barItem.Manager = Manager;
			barItem.ItemClick +=new ItemClickEventHandler(button_CheckedChanged);
			
			this.AddItem(barItem);
		}

		/// <summary>
		/// Checks every visible item, then reports the resulting state, which is Checked unless no
		/// item is visible, in which case it is Empty.
		/// </summary>
		private void button_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			CheckAll();
			RaiseApplyFilter();
		}

		public void ApplyChanges(FilterObjects fItems)
		{
			foreach (IFilterItem item in DataSource)
			{
				if (item.IsItemVisible)
					fItems.SetStatus(item.ObjectType, item.IsItemChecked);
			}
		}

		/// <summary>
		/// Returns true at the first visible item whose check mark differs from its status in
		/// fItems, and in that case also raises ChangeCheckState; hidden items are never compared.
		/// </summary>
		public bool IsFilterChanged(FilterObjects fItems)
		{
			bool isFilterChanged = false;

			foreach (IFilterItem item in DataSource)
			{
				if (item.IsItemVisible)
				{
					isFilterChanged |= (!(fItems.GetStatus(item.ObjectType) == item.IsItemChecked));

					if (isFilterChanged)
						break;
				}
			}

			if (isFilterChanged)
				SendCheckedChangedEvent();

			return isFilterChanged;
		}

		public event EventHandlerAdv ChangeSourceList;

		/// <summary>
		/// Looks only at visible items: checked plus unchecked gives Mixed, all checked gives
		/// Checked, all unchecked gives Unchecked, and no visible items gives Empty.
		/// </summary>
		public FilterFilledState GetFilterState()
		{
			FilterFilledState resultFilterState;

			bool anythingOn = false;
			bool anythingOff = false;
			
			if (DataSource == null)
				return FilterFilledState.Empty;
			
			foreach (IFilterItem item in DataSource)
			{
				if (item.IsItemVisible)
				{
					anythingOn = anythingOn || item.IsItemChecked;
					anythingOff = anythingOff || (!item.IsItemChecked);
				}
			}

			if (anythingOn)
				resultFilterState = anythingOff ? FilterFilledState.Mixed : FilterFilledState.Checked;
			else 
				resultFilterState = anythingOff ? FilterFilledState.Unchecked : FilterFilledState.Empty;

			return resultFilterState;
		}

		public event EventHandlerAdv ChangeCheckState;
		public event EventHandlerAdv OnButtonClick;

		public DBInd FilledForDB
		{
			get{ return m_FilledForDB;}
			// Raises ChangeCheckState only on a real change; the constructor writes the field
			// directly, so no event fires then.
			set
			{
				if (m_FilledForDB != value)
				{
					m_FilledForDB = value;
					SendCheckedChangedEvent();
				}	
			}
		}
		#endregion

		#region private functions

		private void SendCheckedChangedEvent()
		{
			if (ChangeCheckState != null)
			{
				EventArgsAdv args = new EventArgsAdv();
				args.Tag = this.GetFilterState();
				this.ChangeCheckState(this, args);
			}
		}

		private void ReverseCheckAll()
		{
			foreach (IFilterItem item in DataSource)
			{
				if (item.IsItemVisible)
					item.IsItemChecked = !m_AllChecked;
			}

			m_AllChecked = !m_AllChecked;
		}

		private void CheckAll()
		{
			foreach (IFilterItem item in DataSource)
			{
				if (item.IsItemVisible)
					item.IsItemChecked = true;
			}

			m_AllChecked = true;
		}

		private void RaiseApplyFilter()
		{
			if (OnButtonClick != null)
			{
				EventArgsAdv args = new EventArgsAdv();
				args.Tag = GetFilterState();
				OnButtonClick(this, args);
			}
		}
		#endregion
	}
}
