/*
 * Builds a property view for a ShowTrl, letting BasePropertyViewControl.CheckControl reuse or
 * replace oldControl, then binding the Trl to whichever control it returns.
 */
namespace Quest.Toad.DB2.Dov
{
    /// <summary>
    /// Summary description for ObjectInfoViewControl.
    /// </summary>
    public static class ObjectInfoViewControl
    {
        #region Static Functions
        public static System.Windows.Forms.Control CreateControl(Quest.Toad.Trl.ShowTrl trl, System.Windows.Forms.Control oldControl)
        {
            Quest.Toad.Dov.BasePropertyViewControl ivc = Quest.Toad.Dov.BasePropertyViewControl.CheckControl(trl, oldControl);
            ivc.Trl = trl;
            return ivc;
        }
        #endregion
    }
}
