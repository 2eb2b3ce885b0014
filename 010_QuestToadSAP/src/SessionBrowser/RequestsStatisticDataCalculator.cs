/*
 * Reports how many times per second the server entered request handling, under Request Statistics,
 * with time-relative sampling.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class RequestsStatisticDataCalculator : StatisticDataCalculatorBase
    {
        public RequestsStatisticDataCalculator()
            : base("Requests", "Number of time per second the server has entered to allow it to handle a new request or continue processing a existing request.")
        {

        }



        public override string Category
        {
            get { return "Request Statistics"; }
        }

        /// <summary>
        /// Appended to the two-decimal text, so 150 shows as "150.00 rps".
        /// </summary>
        protected override string DisSuffix
        {
            get { return " rps"; }
        }
    }
}
