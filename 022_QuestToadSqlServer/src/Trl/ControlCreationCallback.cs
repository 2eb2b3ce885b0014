using System.Windows.Forms;

namespace Quest.Toad.SqlServer.Trl
{
    /// <summary>
    /// Builds (or reuses) the control that shows an object-model node.
    /// </summary>
    public delegate Control ControlCreationCallback(BaseObjectModelTrl trl, Control old);
}
