// Toad namespaces

namespace Quest.Toad.SAP.SessionBrowser.CurrentDataLogicCalculator
{
    public class CurrentCatalogCacheSizeCurrentDataLogicCalculator : CurrentDataLogicCalculatorBase
    {
        protected override float ParseValueString(string valueString)
        {
            float result = base.ParseValueString(valueString);
            // Scales the value the base class parsed down by 1024, so 2048 becomes 2.
            return result / 1024.0F;
        }
    }
}
