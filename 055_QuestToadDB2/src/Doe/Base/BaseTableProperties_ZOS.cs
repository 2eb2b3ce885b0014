using System.ComponentModel;

namespace Quest.Toad.DB2.Doe.Base
{
    /// <summary>What the z/OS table editors' properties share: CCSID and comment.</summary>
    public class BaseTableProperties_ZOS : BaseObjectProperties, IBaseTableProperties_ZOS
    {
        [Browsable(false)]
        public TableZOS.EncodingEnum CCSID { get; set; }

        [Browsable(false)]
        public string Comment { get; set; }
    }
}
