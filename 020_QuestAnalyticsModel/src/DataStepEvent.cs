using System;
using System.Timers;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// used in dataset build wizards to communicate back to the UI. RefreshProgress event handler implements it
    /// </summary>
    public class EVDataStepEvent : IMirandaEvent
    {
        public event DataStepEvent OnEvent;

        public DataStepEventArgs args;
        public object sender;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        public void Raise()
        {
            //raise the event
            if (OnEvent != null)
                OnEvent(sender, args);
        }


    }

    public class DataStepEventArgs : EventArgs
    {
        public DataStep Step;

        /// <summary>
        /// Carries the wizard step being reported to the UI.
        /// </summary>
        public DataStepEventArgs(DataStep s)
        {
            this.Step = s;
        }
    }
}
