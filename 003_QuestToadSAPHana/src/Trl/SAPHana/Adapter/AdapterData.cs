/*
 * Holds an adapter's display name, configuration XML and system-adapter flag, which AdapterListTrl
 * fills.
 */
namespace Quest.Toad.SAPHana.Trl.SAPHana.Adapter
{
    public class AdapterData
    {
        public string DisplayName { get; set; }
        public string ConfigurationXml { get; set; }
        public bool IsSystemAdapter { get; set; }

        public AdapterData()
        {
        }
    }
}
