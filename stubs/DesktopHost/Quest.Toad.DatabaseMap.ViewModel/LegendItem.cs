// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.ComponentModel;
using Quest.Toad.Trl;

namespace Quest.Toad.DatabaseMap.ViewModel
{
    /// <summary>An object type in the map's legend: its colour, and whether its vertices are shown.</summary>
    public class LegendItem : INotifyPropertyChanged
    {
        private bool isChecked = true;

        public LegendItem(ITrl trl, string color)
        {
            Trl = trl;
            Color = color;
        }

        /// <summary>An object of the type (its node).</summary>
        public ITrl Trl { get; private set; }
        /// <summary>The HTML colour of the type's vertices.</summary>
        public string Color { get; private set; }
        /// <summary>The object type the item stands for.</summary>
        public string ObjectType { get; set; }

        /// <summary>Whether the type's vertices are shown; changing it raises PropertyChanged.</summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("IsChecked"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
