/*
 * Holds a dashboard widget's free note text and a checklist of note items, and the widget is not
 * tied to a connection. The add and delete commands are created on first use and call AddNote and
 * DeleteNote. Each of those changes the list and then replaces Data with a copy, because a plain
 * List raises no change events and bindings must see a new instance. Refreshing does nothing, and
 * the preview only sets sample text.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Quest.Toad.Dashboard;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    public class QuickNotesWidgetVM : WidgetVM
    {
        public QuickNotesWidgetVM()
        {
            this.ConnectableWidget = false;
        }

        private ICommand addNoteCommand;
        private ICommand deleteNoteCommand;

        /// <summary>
        /// Created on the first get, and the same instance is returned on every later get.
        /// </summary>
        public ICommand AddNoteCommand
        {
            get
            {
                if (addNoteCommand == null)
                {
                    addNoteCommand = new RelayCommand(
                        param => this.AddNote()
                    );
                }
                return addNoteCommand;
            }
        }

        /// <summary>
        /// The parameter is cast with 'as', so a value that is not a QuickNotesItem becomes null
        /// and is ignored unless the list holds a null.
        /// </summary>
        public ICommand DeleteNoteCommand
        {
            get
            {
                if (deleteNoteCommand == null)
                {
                    deleteNoteCommand = new RelayCommand(
                        param => this.DeleteNote(param as QuickNotesItem)
                    );
                }
                return deleteNoteCommand;
            }
        }

        private string text = string.Empty;
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                NotifyPropertyChanged("Text");
            }
        }

        private List<QuickNotesItem> data;
        public List<QuickNotesItem> Data
        {
            get
            {
                // Creates an empty list on demand, so reading Data after it was set to null gives
                // a new empty list.
                if (data == null)
                {
                    data = new List<QuickNotesItem>();
                }
                return data;
            }
            set
            {
                data = value;
                NotifyPropertyChanged("Data");
            }
        }

        public override void SetPreviewViewModel()
        {
            Text = "Lorem ipsum dolor sit amet:\r\n                    - consectetur adipiscing elit\r\n                    - Duis id leo non sapien \r\n                    - tincidunt sollicitudin \r\n\r\n                    Non eu turpis:\r\n                    - Suspendisse lorem eros";
        }

        internal void AddNote()
        {
            Data.Add(new QuickNotesItem());
            // Copying the list into a new instance makes the setter raise Data changed, and the
            // next line raises it a second time.
            Data = new List<QuickNotesItem>(Data);
            NotifyPropertyChanged("Data");
        }

        internal void DeleteNote(QuickNotesItem quickNotesItem)
        {
            // If the item is not in the list, the list stays as it is and no notification is
            // raised.
            if(Data.Contains(quickNotesItem))
            {
                Data.Remove(quickNotesItem);
                Data = new List<QuickNotesItem>(Data);
                NotifyPropertyChanged("Data");
            }
        }

        protected override void RefreshDataWidgetSpecific()
        {
        }
    }

    /// <summary>
    /// Each item starts unchecked with empty text, and its properties raise no change notification.
    /// </summary>
    public class QuickNotesItem
    {
        public QuickNotesItem()
        {
            this.isChecked = false;
            this.text = "";
        }

        private bool isChecked;
        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                isChecked = value;
            }
        }

        private string text;
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }
    }
}
