using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using System.Drawing;

using DorleRia.Schema.Common;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.PlInterfaces.Scripter;

using DorleRia.Schema.DB2.DBModel;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;

using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Native;
using Quest.Toad.Gui.Confirmations;

using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.DB2.Trl.Base;


using DorleRia.Schema.DB2.Scripter;

namespace Quest.Toad.DB2.Doe.Function
{
	/// <summary>
	/// Summary description for FunctionForm.
	/// </summary>
	public sealed partial class FunctionForm : DB2BaseDoeForm
	{
		#region Private Methods (7) 

		private string ObjectSchema(string schema, string fcnSchema)
		{
			// Bug fix for 12470 Can't create Trigger objects when function has parent
			// Don't prepend the function schema onto containing objects
			return schema;
		}

		private string ObjectName(ITrl objectTrl)
		{
			// Null Trl yields a placeholder name rather than throwing.
			return objectTrl != null ? objectTrl.Name : "???";
		}

		private CNS2Routine.LanguageInd XlateLanguage(FunctionProperties.Language language)
		{
			switch (language)
			{
				case FunctionProperties.Language.C: return CNS2Routine.LanguageInd.C;
				case FunctionProperties.Language.JAVA: return CNS2Routine.LanguageInd.JAVA;
				case FunctionProperties.Language.OLE: return CNS2Routine.LanguageInd.OLE;
				case FunctionProperties.Language.OLEDB: return CNS2Routine.LanguageInd.OLEDB;
				case FunctionProperties.Language.CLR: return CNS2Routine.LanguageInd.CLR;
			}

			// Languages not listed map to Unknown.
			return CNS2Routine.LanguageInd.Unknown;
		}

		/// <summary>
		/// Converts a LOB length in the chosen unit to bytes, e.g. 2 KBytes gives 2048; any other
		/// unit leaves the value unchanged.
		/// </summary>
		private int XlateLength(long specLength, SelectTypeControl.LOBUnits specSizeType)
		{
			long length = specLength;

			switch (specSizeType)
			{
				case SelectTypeControl.LOBUnits.KBytes: length *= 1024; break;
				case SelectTypeControl.LOBUnits.MBytes: length *= 1024 * 1024; break;
				// The multiplier is int arithmetic (1024 * 1024 * 1024 fits in int); the product
				// is held in a long, and values above int.MaxValue are capped before the final
				// cast to int.
				case SelectTypeControl.LOBUnits.GBytes: length *= 1024 * 1024 * 1024; break;
			}

			if (length > int.MaxValue)
			{
				length = int.MaxValue;
			}

			// Should be ok for 0 and negatives
			return (int)length;
		}

		/// <summary>
		/// We need to strip the end if they terminated it with a Statement Terminator
		/// </summary>
        /// <param name="strBody">Strig containing Function Body</param>
		/// <returns></returns>
		private string FixPLSQLBody(string strBody)
		{
			// Throws if strBody is null; an empty body comes back empty.
			string strTrimedBody = strBody.TrimEnd();
			// Check if we need to strip the end
			if (strTrimedBody.EndsWith(Connection.StatementTerminator))
			{
				// Only one trailing terminator is removed; the body is trimmed again so whitespace
				// before it does not remain.
				strTrimedBody = strTrimedBody.Substring(0, strTrimedBody.Length - Connection.StatementTerminator.Length);
				// Almost done, trim the end again
				strTrimedBody = strTrimedBody.TrimEnd();
			}
			return strTrimedBody;
		}

		private void InitializeFunction()
		{
			// Get the list of object types
			//      (put this before GetFunctionInformation because the object type assumes a certain order)
			BuildFunctionTypeCombo();

			// Get Function information
			GetFunctionInformation();

			// Default selections
			if (IsAlter || IsCreateLike)
			{
				// If we failed then we're done
				if (properties == null)
				{
					// Nothing further is set up, so the property grid, pages and help topics stay
					// unconfigured.
					return;
				}

				schemaListControl.SchemaName = properties.Schema;

				if (IsAlter)
				{
					// On alter the schema, name and specific type identify the existing function
					// and cannot change.
					schemaListControl.Enabled = false;

					textName.Text = NameToUI(properties.Name);
					textName.Enabled = false;

					cbxSpecificType.Enabled = false;
				}
			}
			// module is only set in the trl in createLike, alter or Recreate cases
            DB2ObjectTrl objectTrl = this.Trl as DB2ObjectTrl;
		    if (objectTrl != null && !string.IsNullOrEmpty(objectTrl.Module))
		    {
		        // This runs even when properties is null after a failed load in alter or
		        // create-like mode, so a module-bound Trl then throws here.
		        properties.Module = objectTrl.Module;
                modulePanel.Visible = true;
                moduleTextEdit.Text = objectTrl.Module;
                moduleTextEdit.Enabled = false;

                // don't allow the modules schema to be changed if content is 
                // a Module - or is a Member of a module
                schemaListControl.SchemaName = Trl.Parser.Schema;
                schemaListControl.Enabled = false;
		    }
		    else 
            {
                modulePanel.Visible = false;
            }

            // The default-value column is shown only for server version 9.7 or later.
            gridViewParam.Columns["paramDefaultValue"].Visible = Connection.Version >= Constants.Versions.V97;

			// Set property grid
			propertyGrid.SelectedObject = properties;
			// Register with global options
			RegisterObject(properties);

			// Set pages
			SetPages();

			// Show only the relavent ones
			if (pgctlReturnedTable.ShowPage)
			{
				// The returned-table page is relabelled for row functions.
				if (cbxSpecificType.Text == TypeSQLRow)
				{
					pgctlReturnedTable.Text = Global.GetString("Returned Row");
				}
				else
				{
					pgctlReturnedTable.Text = Global.GetString("Returned Table");
				}
			}

			// Setup help
			helpTopicProvider.SetHelpFile(SqlPageControl, "Toad.chm");
			helpTopicProvider.SetHelpTopic(SqlPageControl, "1010");

			helpTopicProvider.SetHelpFile(pgctlGeneral, "TS90.chm");
			helpTopicProvider.SetHelpFile(pgctlBody, "TS90.chm");
			helpTopicProvider.SetHelpFile(pgctlParameters, "TS90.chm");
			helpTopicProvider.SetHelpFile(pgctlReturnedTable, "TS90.chm");
			helpTopicProvider.SetHelpFile(pgctlReturns, "TS90.chm");
			helpTopicProvider.SetHelpFile(pgctlAuthorization, "TS90.chm");
			helpTopicProvider.SetHelpFile(pgctlStateVariables, "TS90.chm");

			helpTopicProvider.SetHelpTopic(pgctlGeneral, "42");
			helpTopicProvider.SetHelpTopic(pgctlParameters, "41");
			helpTopicProvider.SetHelpTopic(pgctlAuthorization, "181");
            helpTopicProvider.SetHelpTopic(pgctlReturns, "45");
			helpTopicProvider.SetHelpTopic(pgctlReturnedTable, "44");
			helpTopicProvider.SetHelpTopic(pgctlBody, "43");
			helpTopicProvider.SetHelpTopic(pgctlStateVariables, "181");
		}
		
		private void WarnInvalid(ITrl trl)
		{
			bool saved = false;
			ObjectTrl objectTrl = trl as ObjectTrl;

			// While we are here, let's make sure we REALLY couldn't find it
			if (objectTrl != null)
			{
				saved = objectTrl.ShowSchema;
				// ShowSchema is forced on so the warning names the function with its schema; the
				// previous value is restored afterwards.
				objectTrl.ShowSchema = true;
			}


			string message = String.Format(Global.GetString("Unable to locate Function {0} {1}."), trl.Parser.Type, trl.DisplayName()) + Environment.NewLine;
			ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.Confirmations.Never, ConfirmationButtons.OK, DialogResult.OK, SystemIcons.Warning,
				Global.ApplicationTitle, message, null, null);

			// Clean the cache to make sure we don't get this again
			CachedTrl listTrl = new SubroutineListTrl(Connection.TypeTrl.Location + trl.Parser.Type, Connection);
			listTrl.InvalidateCache();
			listTrl = new SubroutineListTrl(Connection.TypeTrl.Location + trl.Parser.Type + "/" + TrlParser.Encode(trl.Parser.Schema), Connection);
			listTrl.InvalidateCache();

			// Restore the saved value
			if (objectTrl != null)
			{
				objectTrl.ShowSchema = saved;
			}
		}
		#endregion Private Methods 

		#region Protected Methods (1) 

		private CNS2Function_UDB CreateNewCNSFunction()
		{
			m_origcnsFunction = null;
			this.factory = new DB2Scripter.Factory();
			IDbConnection IdbcConnection = this.Connection.DbWithoutTransaction();
			// The connection is rolled back before the scripter uses it, so it reads the catalog
			// outside any pending transaction on that connection.
			this.Connection.RollbackConnection(IdbcConnection);
			this.factory.SetConnection(IdbcConnection, false);

			try
			{
				if (!this.IsCreate)
				{
					this.m_funcSchema = this.FunctionTrl.Schema;
					NodeId nodeid = Quest.Toad.DB2.ScriptGeneration.CNSScripterAdapter.GetCnsIdentifier(this.FunctionTrl);
					Cursor.Current = Cursors.WaitCursor;

					try
					{
                        factory.PLSettings.SetOption(ScripterOptionInd.GenerateOriginalNameCommentExpanded, true);
                        // If the function no longer exists, the exception is swallowed and the
                        // result stays null, which callers must handle.
                        m_origcnsFunction = (CNS2Function_UDB)factory.GetNode(nodeid, false);
					}
					catch (UnableToFindSqlObjectException)
					{
					}

					Cursor.Current = Cursors.Default;
				}
			}
			finally
			{
				// The connection is released in finally even when the lookup throws something
				// other than UnableToFindSqlObjectException.
				this.Connection.Release(IdbcConnection);
			}

			return this.m_origcnsFunction;
		}

		#endregion Protected Methods 
	}
}
