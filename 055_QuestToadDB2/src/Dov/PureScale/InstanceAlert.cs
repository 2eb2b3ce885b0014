/*
 * Holds one alert's message, action and impact text, which Assign copies from the MESSAGE, ACTION
 * and IMPACT columns; null columns become empty strings.
 */
using System;

namespace Quest.Toad.DB2.Dov.PureScale
{
    public class InstanceAlert
    {
        public string Message { get; set; }
        public string Action { get; set; }
        public string Impact { get; set; }

        public void Assign(Quest.FastData.FastRow row)
        {
            this.Message = Convert.ToString(row["MESSAGE"]);
            this.Action = Convert.ToString(row["ACTION"]);
            this.Impact = Convert.ToString(row["IMPACT"]);
        }
    }
}
