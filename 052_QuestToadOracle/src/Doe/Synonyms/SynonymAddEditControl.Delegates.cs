/*
 * Declares the handler signature for events that SynonymAddEditControl raises with plain event
 * arguments.
 */
namespace Quest.Toad.Oracle.Doe.Synonyms
{
	using Quest.Toad.Forms;
	using System;
	using System.Windows.Forms;
	using Quest.Toad.Doe;
	using Quest.Toad.GlobalizedProperties;

	public delegate void SynonymsQuauntityChangedEventDelegate(
		SynonymAddEditControl sender, EventArgs e);
}
