/*
 * Wizard modes 0 to 2; New (0) is the default value.
 */
namespace Quest.Windows.UI
{
	public enum WizardMode
	{
		New		= 0,
		Configure	= 1,
		View		= 2
	}
}
