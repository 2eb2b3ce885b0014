using Quest.Toad.Trl;

namespace Quest.Toad.Odbc.Scheme.Editor
{
	/// <summary>A browser node in a scheme editor choice list, shown by its name.</summary>
	public sealed class TrlNameHolder
	{
		public TrlNameHolder(ITrl trl)
		{
			Trl = trl;
		}

		public ITrl Trl { get; private set; }

		public override string ToString()
		{
			return Trl == null ? string.Empty : Trl.Name;
		}
	}
}
