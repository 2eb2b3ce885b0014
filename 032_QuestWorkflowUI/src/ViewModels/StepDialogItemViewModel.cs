/*
 * View model for one selectable step entry in a dialog, holding its display text, default name,
 * sample image path, project type and report type. Name, Description, DefaultName and
 * ImageSamplePath raise change notifications when set. Steptype and ReportType do not, so bindings
 * see their values only as they were when read. ToString returns the name of the Steptype value.
 */
using Quest.Toad.WPFCommon;
using Quest.WorkflowInterface;

namespace Quest.WorkflowUI.ViewModels
{
    public class StepDialogItemViewModel : BaseViewModel
    {
        #region Fields
        private string                  name;
        private string                  description;
        private ProjectTypeEnum         type;
        private string                  imageSamplePath;
        private ReportTypeEnum          reportType;
        private string                  defaultName;
        #endregion Fields

        #region Properties
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                NotifyPropertyChanged("Name");
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                NotifyPropertyChanged("Description");
            }
        }

        public string DefaultName
        {
            get
            {
                return defaultName;
            }
            set
            {
                defaultName = value;
                NotifyPropertyChanged("DefaultName");
            }
        }

        public string ImageSamplePath
        {
            get
            {
                return imageSamplePath;
            }
            set
            {
                imageSamplePath = value;
                NotifyPropertyChanged("ImageSamplePath");
            }
        }

        /// <summary>
        /// Setting this raises no PropertyChanged, so a bound view does not refresh after a change
        /// made later.
        /// </summary>
        public ProjectTypeEnum Steptype
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        /// <summary>
        /// Like Steptype, changes here raise no notification.
        /// </summary>
        public ReportTypeEnum ReportType
        {
            get
            {
                return reportType;
            }
            set
            {
                reportType = value;
            }
        }
        #endregion Properties

        #region Constructors
        public StepDialogItemViewModel() : base() { }
        #endregion Constructors

        #region Public interface

        /// <summary>
        /// The "{0}" format simply yields the enum member name of Steptype, which is what a control
        /// displaying the item as text shows.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", Steptype.ToString());
        }

        #endregion Public interface      
    }
}
