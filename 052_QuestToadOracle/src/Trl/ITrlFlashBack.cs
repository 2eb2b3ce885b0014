/*
 * Produces flashback SQL text, or an ITrl, for a given new name.
 */
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Trl
{
	public interface ITrlFlashBack
	{
		string GetFlashBackSQL(string newName);
		ITrl GetFlashBackTrl(string newName);
	}
}
