using Quest.Toad.UI;
using System;
using System.Windows.Forms;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.BaseClasses
{
	#region Class BaseSqlTrl

	/// <summary>
	/// Base class for all trl classes that wants to show data from a sql query
	/// Has functionallity to replace column captions and values in herited classes
	/// by implementing methods SetColumnCaptions and ReplaceRowValue
	/// </summary>
	public abstract class OracleBaseSqlTrl : BaseSqlTrl, ITrlShowExtended, ITrlHelpTopic
	{
		#region protected variables

		/// <summary>
		/// Both fields start empty, so HelpTopic and HelpFile never return null unless a subclass
		/// sets them to null.
		/// </summary>
		protected string helpTopic = String.Empty;
		protected string helpFile = String.Empty;

		#endregion

		#region abstract

		/// <summary>
		/// GetControl and BindData are the two steps of Show. SetColumnCaptions and ReplaceRowValue
		/// are the two steps of Done.
		/// </summary>
		protected abstract Control GetControl(Control previous);
		protected abstract void SetColumnCaptions(FastTable table);
		protected abstract void ReplaceRowValue(FastTable table);
		protected abstract void BindData(Control control);

		#endregion abstract

		#region Constructors

		/// <summary>
		/// Constructor that passes parameters to the base class.
		/// </summary>
		/// <param name="trl">Trl</param>
		/// <param name="conn">Connection</param>
		public OracleBaseSqlTrl(string trl, IConnection conn): base(trl, conn)
		{
		}
		#endregion

		
		#region base overrides
		
		/// <summary>
		/// Set column captions and change row values in resulttable before calling done in base class
		/// </summary>
		/// <param name="sender">Sender of the event</param>
		/// <param name="args">Arguments to event</param>
		protected override void Done(object sender, EventArgs args)
		{
			// Captions and values are adjusted before base.Done runs, so anything the base
			// notifies sees the finished table. Calling base.Done first would expose the raw query
			// columns and values.
			SetColumnCaptions(FastTable);
			// This runs after the captions are set, so a subclass can rely on its renamed headers
			// being in place when it rewrites values.
			ReplaceRowValue(FastTable);

			// now realy fire done
			base.Done(sender, args);
		}


		#region public methods

		/// <summary>
		/// Method implementing the IShowableTrl Show method.
		/// Gets the control to display from the 'previous' control
		/// and binds the trl's data to it.
		/// </summary>
		/// <param name="previous"></param>
		/// <returns></returns>
		public Control Show(Control previous)
		{
			// A subclass may reuse the previous control or create a new one. Binding always
			// happens on whichever control is returned.
			Control control = GetControl(previous);
			BindData(control);
			return control;
		}

		/// <summary>
		/// The parameterless interface form passes null as the previous control, so GetControl must
		/// cope with having nothing to reuse.
		/// </summary>
		Control ITrlShow.Show()
		{
			return Show(null);
		}

		#endregion



		#endregion

		#region Helptopics
		public string HelpTopic
		{
			get { return helpTopic; }
		}

		public string HelpFile
		{
			get { return helpFile; }
		}
		
		#endregion

	}
	#endregion
}
