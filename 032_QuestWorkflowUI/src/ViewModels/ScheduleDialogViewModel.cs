using System;
using Windows.TSA.Interfaces;

namespace Quest.WorkflowUI.ViewModels
{
    /// <summary>
    /// The schedule dialog: the schedule being edited, and how the dialog was left (saved, or sent
    /// on to the advanced scheduler).
    /// </summary>
    public class ScheduleDialogViewModel : BaseDialogViewModel
    {
        public ScheduleDialogViewModel(Action closeViewAction, ScheduleItemViewModel scheduleItem)
            : base(closeViewAction)
        {
            if (scheduleItem == null)
            {
                throw new ArgumentNullException("scheduleItem");
            }
            ScheduleItem = scheduleItem;
        }

        public ScheduleItemViewModel ScheduleItem { get; private set; }

        /// <summary>True when an existing task is edited (its name cannot change).</summary>
        public bool EditMode { get; set; }

        /// <summary>True when the dialog was closed with Save.</summary>
        public bool Save { get; private set; }

        /// <summary>True when the dialog was closed to continue in the advanced scheduler.</summary>
        public bool OpenAdvanced { get; private set; }

        public Frequency Frequency
        {
            get { return ScheduleItem.Frequency; }
        }

        public bool IsSelectedByDays
        {
            get { return ScheduleItem.IsSelectedByDays; }
        }

        public void SaveAndClose(bool advancedMode)
        {
            OpenAdvanced = advancedMode;
            Save = !advancedMode;
            CloseCommand.Execute(null);
        }
    }
}
