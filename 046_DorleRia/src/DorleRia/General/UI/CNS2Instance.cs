/*
 * Binds a control to the CNS2RootManager type through the base CNSInstance constructor and adds
 * nothing else.
 */
namespace DorleRia.General.UI
{
    using DorleRia.Schema.Common.Pl;
    using DorleRia.Schema.DB2.DBModel;

    public class CNS2Instance : CNSInstance
    {
        public CNS2Instance(System.Windows.Forms.Control cntl)
            : base(cntl, typeof(CNS2RootManager))
        {
        }
    }
}
