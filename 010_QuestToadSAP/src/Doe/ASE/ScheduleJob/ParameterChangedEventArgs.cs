/*
 * Passes a single job template parameter to event handlers, together with the kind of column
 * change made to it. Both values are set once in the constructor and can only be read afterwards.
 */
using System;
using Quest.Toad.SAP.Doe.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.ScheduledJobs;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob
{
    public class ParameterChangedEventArgs : EventArgs
    {
        private readonly JsTemplateparameter parameter;
        private readonly ColumnChangeEnum change;

        public ParameterChangedEventArgs(JsTemplateparameter parameter, ColumnChangeEnum change)
        {
            this.change = change;
            this.parameter = parameter;
        }

        public JsTemplateparameter Parameter
        {
            get { return parameter; }
        }

        public ColumnChangeEnum Change
        {
            get { return change; }
        }
    }
}
