/*
 * A two-list picker control: the user moves objects from an "available" list to a "selected" list
 * and back with four buttons. Assigning ListAvailable binds the caller's list, empties the
 * selected list and rebinds both list boxes. Every move goes through moveItem, which copies the
 * chosen items across, enforces the optional maximum count, rebinds and re-highlights both lists,
 * and raises ChangeSelectedObjectsCollection when the selected count changes. After each move,
 * highlight change or Enabled change, checkEnabled recomputes which buttons work and refreshes the
 * count label. Subclasses can replace the selected-list container and the sorting hooks.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using Quest.Toad.Util;
using Quest.Toad.Gui.Confirmations;

namespace Quest.Toad.DB2.Doe
{
	public class SelectObjects : Quest.Toad.Controls.BaseUserControl
	{
        public delegate void OnChangedSelectedObjectsCollectionEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Handlers are kept in the inherited Events list under a static key and are raised only
        /// from moveItem, when the selected count differs before and after a move.
        /// </summary>
        public event OnChangedSelectedObjectsCollectionEventHandler ChangeSelectedObjectsCollection
        {
            add { Events.AddHandler(changeSelectedObjectsCollectionEvent, value); }
            remove { Events.RemoveHandler(changeSelectedObjectsCollectionEvent, value); }
        }

	
		protected DevExpress.XtraEditors.SimpleButton buttonDeselectAll;
		protected DevExpress.XtraEditors.SimpleButton buttonDeselect;
		protected DevExpress.XtraEditors.SimpleButton buttonSelectAll;
		protected DevExpress.XtraEditors.SimpleButton buttonSelect;
		protected DevExpress.XtraEditors.ListBoxControl listSelected;
		protected DevExpress.XtraEditors.ListBoxControl listAvailable;
		
        public System.Windows.Forms.Label LabelSelected;
        public System.Windows.Forms.Label LabelAvailable;
        private System.Windows.Forms.Label lcount;
		
		/// <summary>
		/// The caller's list is bound directly, so with the default sorting hooks moved items are
		/// added to and removed from the caller's own collection.
		/// </summary>
		protected IList m_availableObjects;
		/// <summary>
		/// Created once in the constructor; init clears it rather than replacing it, so a reference
		/// obtained from ListSelected stays current.
		/// </summary>
		protected IList m_selectedObjects;
		
		/// <summary>
		/// A limit of zero or less hides the count label, while moveItem enforces any value above
		/// -1, so zero blocks every selection.
		/// </summary>
		protected int m_maxSelectedCount = -1;	// не ограничено
		protected bool m_selectFirst = true;	// устанавливать выбор над первым элементом списка
		
		private static readonly object changeSelectedObjectsCollectionEvent = new object();
		
		public SelectObjects()
		{
			InitializeComponent();
			
			// m_selectedObjects is still null here, which is the case the Deselect All check in
			// checkEnabled handles.
			checkEnabled();

            m_selectedObjects = NewList();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectObjects));
            this.buttonDeselectAll = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDeselect = new DevExpress.XtraEditors.SimpleButton();
            this.buttonSelectAll = new DevExpress.XtraEditors.SimpleButton();
            this.buttonSelect = new DevExpress.XtraEditors.SimpleButton();
            this.LabelSelected = new System.Windows.Forms.Label();
            this.LabelAvailable = new System.Windows.Forms.Label();
            this.lcount = new System.Windows.Forms.Label();
            this.listSelected = new DevExpress.XtraEditors.ListBoxControl();
            this.listAvailable = new DevExpress.XtraEditors.ListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.listSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listAvailable)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonDeselectAll
            // 
            resources.ApplyResources(this.buttonDeselectAll, "buttonDeselectAll");
            this.helpTopicProvider.SetHelpFile(this.buttonDeselectAll, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonDeselectAll, "");
            this.buttonDeselectAll.Name = "buttonDeselectAll";
            this.buttonDeselectAll.Click += new System.EventHandler(this.buttonDeselectAll_Click);
            // 
            // buttonDeselect
            // 
            resources.ApplyResources(this.buttonDeselect, "buttonDeselect");
            this.helpTopicProvider.SetHelpFile(this.buttonDeselect, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonDeselect, "");
            this.buttonDeselect.Name = "buttonDeselect";
            this.buttonDeselect.Click += new System.EventHandler(this.buttonDeselect_Click);
            // 
            // buttonSelectAll
            // 
            resources.ApplyResources(this.buttonSelectAll, "buttonSelectAll");
            this.helpTopicProvider.SetHelpFile(this.buttonSelectAll, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonSelectAll, "");
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
            // 
            // buttonSelect
            // 
            resources.ApplyResources(this.buttonSelect, "buttonSelect");
            this.helpTopicProvider.SetHelpFile(this.buttonSelect, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonSelect, "");
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // LabelSelected
            // 
            resources.ApplyResources(this.LabelSelected, "LabelSelected");
            this.helpTopicProvider.SetHelpFile(this.LabelSelected, "");
            this.helpTopicProvider.SetHelpTopic(this.LabelSelected, "");
            this.LabelSelected.Name = "LabelSelected";
            // 
            // LabelAvailable
            // 
            resources.ApplyResources(this.LabelAvailable, "LabelAvailable");
            this.helpTopicProvider.SetHelpFile(this.LabelAvailable, "");
            this.helpTopicProvider.SetHelpTopic(this.LabelAvailable, "");
            this.LabelAvailable.Name = "LabelAvailable";
            // 
            // lcount
            // 
            this.helpTopicProvider.SetHelpFile(this.lcount, "");
            this.helpTopicProvider.SetHelpTopic(this.lcount, "");
            resources.ApplyResources(this.lcount, "lcount");
            this.lcount.Name = "lcount";
            // 
            // listSelected
            // 
            resources.ApplyResources(this.listSelected, "listSelected");
            this.helpTopicProvider.SetHelpFile(this.listSelected, "");
            this.helpTopicProvider.SetHelpTopic(this.listSelected, "");
            this.listSelected.Name = "listSelected";
            this.listSelected.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listSelected.SelectedIndexChanged += new System.EventHandler(this.list_SelectedIndexChanged);
            // 
            // listAvailable
            // 
            resources.ApplyResources(this.listAvailable, "listAvailable");
            this.helpTopicProvider.SetHelpFile(this.listAvailable, "");
            this.helpTopicProvider.SetHelpTopic(this.listAvailable, "");
            this.listAvailable.Name = "listAvailable";
            this.listAvailable.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listAvailable.SelectedIndexChanged += new System.EventHandler(this.list_SelectedIndexChanged);
            // 
            // SelectObjects
            // 
            this.Controls.Add(this.listAvailable);
            this.Controls.Add(this.listSelected);
            this.Controls.Add(this.lcount);
            this.Controls.Add(this.buttonDeselectAll);
            this.Controls.Add(this.buttonDeselect);
            this.Controls.Add(this.buttonSelectAll);
            this.Controls.Add(this.buttonSelect);
            this.Controls.Add(this.LabelSelected);
            this.Controls.Add(this.LabelAvailable);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SelectObjects";
            resources.ApplyResources(this, "$this");
            this.EnabledChanged += new System.EventHandler(this.SelectObjects_EnabledChanged);
            ((System.ComponentModel.ISupportInitialize)(this.listSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listAvailable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		
		/// <summary>
		/// Надпись для списка доступных объектов
		/// </summary>
		public string TextAvailable
		{
			get { return LabelAvailable.Text; }
			set { LabelAvailable.Text = value; }
		}
		
		/// <summary>
		/// Надпись для списка выбранных объектов
		/// </summary>
		public string TextSelected
		{
			get { return LabelSelected.Text; }
			set { LabelSelected.Text = value; }
		}

		/// <summary>
		/// Входной список пополение которого производится выбором объектов
		/// </summary>
		public IList ListAvailable
		{
			get { return m_availableObjects; }
			set 
			{
				m_availableObjects = value;
				init();
			}
		}
		
		/// <summary>
		/// Результирующий список
		/// </summary>
		public IList ListSelected
		{
			get { return m_selectedObjects; }
		}
		
		/// <summary>
		/// Максимальное количество выбираемых объектов
		/// </summary>
		public int MaxSelectedCount
		{
			get { return m_maxSelectedCount; }
			set 
			{
				// Only the label is refreshed; objects already selected beyond a lowered limit
				// stay selected.
				m_maxSelectedCount = value;
				initCountLabel();
			}
		}
		
		/// <summary>
		/// Устанавливать выбор на первом элементе списка
		/// </summary>
		public bool SelectedFirst
		{
			get { return m_selectFirst; }
			set { m_selectFirst = value; }
		}
		
		
		#region misc

		/// <summary>
		/// Инициализация контрола
		/// </summary>
		protected virtual void init()
		{
			// очищаем выбранные объекты, т.к. вызов init производится как правило при установке ListAvailable			
			m_selectedObjects.Clear();
			
			// Clearing DataSource before assigning makes the list box rebind even when the same
			// list instance is assigned again.
			listAvailable.DataSource = null;
			listAvailable.DataSource = m_availableObjects;
			listSelected.DataSource = null;
			listSelected.DataSource = m_selectedObjects;
			// With m_selectFirst false the index is -1, so nothing is highlighted and Select
			// starts disabled.
			if (listAvailable.Items.Count > 0) listAvailable.SelectedIndex = m_selectFirst ? 0 : -1;
			checkEnabled();
		}
		
		/// <summary>
		/// Устанавливаем/отменяем доступность элементов управления
		/// </summary>
		protected virtual void checkEnabled()
		{
			buttonSelect.Enabled = listAvailable.SelectedIndex > -1 && Enabled;
			// Before any available list has been assigned, Select All stays disabled.
			buttonSelectAll.Enabled = m_availableObjects != null && m_availableObjects.Count > 0 && Enabled;
			buttonDeselect.Enabled = listSelected.SelectedIndex > -1 && Enabled;
			// The null branch is reached only during construction, before NewList has run.
			buttonDeselectAll.Enabled = m_selectedObjects == null ? Enabled : m_selectedObjects.Count > 0 && Enabled;
			LabelAvailable.Enabled = Enabled;
			LabelSelected.Enabled = Enabled;
			listAvailable.Enabled = Enabled;
			listSelected.Enabled = Enabled;
			
			// Running this after every state change keeps the "Selected n of max" text in step
			// with the selected list.
			initCountLabel();
		}
		
		/// <summary>
		/// Фабричный метод создания нового контейнера выбранных объектов
		/// </summary>
		/// <returns></returns>
		protected virtual IList NewList()
		{
			return new ArrayList();
		}
		
		/// <summary>
		/// Проводит сортировку списка доступных или выбранных объектов
		/// </summary>
		/// <param name="list"></param>
		/// <param name="isAvailableList"></param>
		/// <returns></returns>
		protected virtual IList SortList(IList list, bool isAvailableList)
		{
			// Whatever list the hook returns becomes the list box's DataSource in moveItem; the
			// default hooks return their input unchanged.
			if (isAvailableList) return SortAvailable(list);
			return SortSelected(list);
		}
		
		/// <summary>
		/// Сортирует список доступных объектов
		/// </summary>
		/// <param name="list"></param>
		/// <returns></returns>
		protected virtual IList SortAvailable(IList list)
		{
			return list;
		}
		
		/// <summary>
		/// Сортирует список выбранных объектов
		/// </summary>
		/// <param name="list"></param>
		/// <returns></returns>
		protected virtual IList SortSelected(IList list)
		{
			return list;
		}
		
		/// <summary>
		/// Выполняет перемещение объекта
		/// </summary>
		/// <param name="listSource"></param>
		/// <param name="listDest"></param>
		protected virtual void moveItem(ListBoxControl listSource, ListBoxControl listDest)
        {
            // Counted before the move so the change event fires only when the selected list
            // actually grew or shrank.
            int oldSelectedObjectsCount = (listSelected.DataSource as IList).Count;
			if (listSource == null || listDest == null || listSource.SelectedIndices == null || listSource.SelectedIndices.Count == 0) return;
			IList source = listSource.DataSource as IList;
			IList destination = listDest.DataSource as IList;
			IList deletedCollection = new ArrayList();
			
			// Indices are read while the source list is still unchanged; removal is deferred until
			// after the loop so each index keeps pointing at the intended item.
			foreach(int index in listSource.SelectedIndices)
			{
				// Example: limit 3, two already selected, three highlighted: the first is added
				// (count 3), the second triggers the message and the loop stops, so only one
				// moves. Moves toward the available list are never limited.
				if (listSource == listAvailable && 
					destination.Count >= m_maxSelectedCount && 
					m_maxSelectedCount > -1)
				{
					string message = Global.GetString("Maximum allowed number of objects ({0}) has been selected.");
					message = string.Format(message, m_maxSelectedCount);
					ConfirmationForm.Show(Confirmations.Information, ConfirmationButtons.OK, Global.ApplicationTitle, message);
					break;
				}
				
				object movedItem = source[index];
				destination.Add(movedItem);
				deletedCollection.Add(movedItem);
			}
			
			// Rebinding is needed because the underlying list was changed behind the control's
			// back.
			listDest.DataSource = null;
			listDest.DataSource = SortList(destination, listDest == listAvailable);
			
			// Re-highlighting the first row after rebinding keeps Select/Deselect usable for the
			// next click when m_selectFirst is true.
			if (destination.Count > 0) listDest.SelectedIndex = m_selectFirst ? 0 : -1;
			
			foreach(object movedItem in deletedCollection)
			{
				// IList.Remove drops the first element equal to the item, so with duplicate equal
				// objects the earliest match is removed.
				source.Remove(movedItem);
			}
			
			listSource.DataSource = null;
			listSource.DataSource = SortList(source, listSource == listAvailable);
			
			if (source.Count > 0) listSource.SelectedIndex = m_selectFirst ? 0 : -1;

            var currentSelectedObjectsCount = (listSelected.DataSource as IList).Count;
            // If the limit stopped the move before any item was added, the counts match and no
            // event is raised.
            if (currentSelectedObjectsCount != oldSelectedObjectsCount)
            {
                OnChangedSelectedObjectsCollection();
            }
        }

        private void OnChangedSelectedObjectsCollection()
        {
            OnChangedSelectedObjectsCollectionEventHandler ev =
                (Events[changeSelectedObjectsCollectionEvent] as OnChangedSelectedObjectsCollectionEventHandler);
            if (ev != null)
            {
                ev(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Инициализация метки выбранного количества объектов
        /// </summary>
        private void initCountLabel()
		{
			// Example: limit 5 with two selected gives "Selected 2 of 5"; each fixed fragment
			// passes through Global.GetString first.
			lcount.Visible = m_maxSelectedCount > 0;	// если ограничения по количеству выбираемых объектов нет, то скрываем надпись
			if (!lcount.Visible) return;
			
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(Global.GetString("Selected "));
			// Counts the rows in the selected list box, which is bound to the selected list.
			sb.Append(listSelected.Items.Count.ToString());
			sb.Append(Global.GetString(" of "));
			sb.Append(m_maxSelectedCount.ToString());
			
			lcount.Text = sb.ToString();
		}

		#endregion
	
		#region Events
		/// <summary>
		/// Обработчи события выбора объектов, перевод элемента из списка доступных в список выбранных
		/// </summary>
		protected virtual void buttonSelect_Click(object sender, System.EventArgs e)
		{
			moveItem(listAvailable, listSelected);
			checkEnabled();
		}

		/// <summary>
		/// Обработчи события отмены выбора объектов, перевод элемента из списка выбранных в список доступных
		/// </summary>
		protected virtual void buttonDeselect_Click(object sender, System.EventArgs e)
		{
			moveItem(listSelected, listAvailable);
			checkEnabled();
		}

		/// <summary>
		/// Обработчи события выбора всех объектов, элементы из списка доступных перемещаются в список выбранных
		/// </summary>
		protected virtual void buttonSelectAll_Click(object sender, System.EventArgs e)
		{
			// Highlighting every available row lets moveItem move them all, still subject to the
			// maximum count.
			for(int i = 0; i < m_availableObjects.Count; i++)
			{
				listAvailable.SetSelected(i, true);
			}

			moveItem(listAvailable, listSelected);
			checkEnabled();
		}

		/// <summary>
		/// Обработчи события отмены выбора всех объектов, элементы из списка выбранных перемещаются в список доступных
		/// </summary>
		protected virtual void buttonDeselectAll_Click(object sender, System.EventArgs e)
		{
			// Highlights every selected row so moveItem returns them all to the available list,
			// where no limit applies.
			for(int i = 0; i < m_selectedObjects.Count; i++)
			{
				listSelected.SetSelected(i, true);
			}

			moveItem(listSelected, listAvailable);
			checkEnabled();
		}

		/// <summary>
		/// Обработчик события изменения доступности контрола
		/// </summary>
		protected virtual void SelectObjects_EnabledChanged(object sender, System.EventArgs e)
		{
			// Lets buttons, labels and lists follow the control's own Enabled state.
			checkEnabled();
		}
		
		/// <summary>
		/// Обработчик события изменения индекса выбранного в списке объекта
		/// </summary>
		private void list_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Shared by both list boxes; a change in highlighted rows decides whether Select and
			// Deselect are enabled.
			checkEnabled();
		}
		
		#endregion
	}
}
