/*
 * Represents one adapter; its display name comes from the AdapterData when set and non-empty, and
 * otherwise from the base name taken from the trl string.
 */
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Db;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Adapter
{
    public class AdapterTrl : BaseSchemaObjectTrl
    {
        private AdapterData _adapterData;

        public AdapterTrl(string adapterName, IConnection conn) 
            : base(TrlStrings.CreateNewStringTrl(typeof(AdapterTrl), null, adapterName, null, null, conn), conn)
        {
            // Starts with an empty AdapterData, so DisplayName falls back to the base value until
            // a list assigns parsed data.
            _adapterData = new AdapterData();
        }

        public AdapterData AdapterData
        {
            get { return _adapterData; }
            // Null may be assigned; DisplayName then uses the base value.
            set { _adapterData = value; }
        }

        public override string DisplayName
        {
            get
            {
                if (_adapterData != null && !string.IsNullOrEmpty(_adapterData.DisplayName))
                {
                    return _adapterData.DisplayName;
                }

                return base.DisplayName;
            }
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
