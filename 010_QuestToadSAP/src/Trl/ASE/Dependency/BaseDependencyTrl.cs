/*
 * Shared base for the per-object dependency nodes. It passes each constructor form straight to
 * DependencyTrl and supplies the control that displays the node. Show reuses the previous control
 * when it is already a SybaseDependencyControl and otherwise creates one, so moving between
 * dependency nodes keeps a single control instance.
 */
using System;
using System.Windows.Forms;

using Quest.Toad.Dov;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Dov;

namespace Quest.Toad.SAP.Trl.ASE.Dependency
{
    public abstract class BaseDependencyTrl : DependencyTrl
    {
        #region Constructors
        public BaseDependencyTrl(TrlParser parser, IConnection conn) : base(parser, conn)
        {
        }

        public BaseDependencyTrl(TrlParser parser) : base(parser)
        {
        
        }

        public BaseDependencyTrl(String trl, IConnection conn) : base(trl, conn)
        {
        
        }
        
        public BaseDependencyTrl(String trl) : base(trl)
        {
        
        }
        #endregion

        #region implemented abstract members of TrlBase
        public override Control Show(Control previous)
        {
            var control = previous as SybaseDependencyControl;

            if(control == null)
            {
                control = new SybaseDependencyControl();
            }

            // Both a reused and a new control are pointed at this node, so the control shows this
            // node's dependencies and not those of the node it last displayed.
            control.Trl = this;

            return control;
        }
        #endregion
    }
}
