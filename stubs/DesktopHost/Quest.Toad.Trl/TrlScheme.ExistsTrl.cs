// Stand-in for the desktop host's TRL schemes: whether the object a TRL names exists.
namespace Quest.Toad.Trl
{
    public abstract partial class TrlScheme
    {
        /// <summary>An object exists when its TRL gives data or child nodes.</summary>
        public virtual bool ExistsTrl(ITrl trl)
        {
            if (trl == null)
                return false;
            try
            {
                BaseTrl baseTrl = trl as BaseTrl;
                Quest.FastData.FastTable data = baseTrl == null ? null : baseTrl.Data as Quest.FastData.FastTable;
                if (data != null)
                    return data.Rows.Count > 0;
                return trl.GetTrls().Count > 0;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
