/*
 * Holds a sender and DataSheetEventArgs and passes them to the OnEvent handlers when Raise is
 * called.
 */
using Quest.Analytics.Utils;
using System;

namespace Quest.Analytics.Model
{
    public class EVDataSheetEvent : IMirandaEvent
    {
        public event DataSheetEvent OnEvent;

        public DataSheetEventArgs args;
        public object sender;

        public void Raise()
        {
            if (OnEvent != null)
                OnEvent(sender, args);
        }


    }
}
