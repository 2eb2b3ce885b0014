// Own code: the environment one compare window works in: its owner control, the root manager type and the parameters.
using System;
using System.Windows.Forms;
using DorleRia.General.SysInterfaces;

namespace DorleRia.Schema.Common.Pl
{
    public class CNSInstance
    {
        public CNSInstance(Control ownerControl, Type rootManagerType)
        {
            OwnerControl = ownerControl;
            RootManagerType = rootManagerType;
        }

        public Control OwnerControl { get; private set; }
        public Type RootManagerType { get; private set; }
        public object LinkParameters { get; set; }

        /// <summary>The environment of the nearest control up the parent chain that carries one.</summary>
        public static CNSInstance GetInstance(Control control)
        {
            for (Control c = control == null ? null : control.Parent; c != null; c = c.Parent)
            {
                ICNSInstantiated inst = c as ICNSInstantiated;
                if (inst != null && inst.GetInstance() is CNSInstance)
                    return (CNSInstance)inst.GetInstance();
            }
            return null;
        }
    }
}
