/*
 * Event data holding a fact column, the chart drop area and axis it concerns, and a result string,
 * all public fields set by the four-argument constructor.
 */
using Quest.Analytics.Model.Enums;
using System;

namespace Quest.Analytics.Model
{
    public class AggOptionArgs : EventArgs
    {
        public FactColumn fc;
        public ChartDropArea DropArea;
        public ChartAxis axis;
        public string Result;

        public AggOptionArgs(FactColumn fc, ChartDropArea DropArea, ChartAxis axis, string Result)
        {
            this.fc = fc;
            this.DropArea = DropArea;
            this.axis = axis;
            this.Result = Result;
        }

        public AggOptionArgs()
            : base()
        {

        }
    }
}
