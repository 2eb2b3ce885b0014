using System.Collections.Generic;
using Quest.Toad.ETL.CommonSteps;

namespace Quest.Toad.ETL
{
    /// <summary>
    /// The items of the transform-and-cleanse toolbox. An item is dragged onto the designer surface
    /// as "x-application/toad-etl-item" and gives the step controls it stands for.
    /// </summary>
    public class ETLToolboxContent
    {
        public interface IETLToolboxItem
        {
            string Caption { get; }
            BaseStepControl[] GetStepControls();
        }

        private readonly List<IETLToolboxItem> items = new List<IETLToolboxItem>();

        public IList<IETLToolboxItem> Items
        {
            get { return items; }
        }
    }
}
