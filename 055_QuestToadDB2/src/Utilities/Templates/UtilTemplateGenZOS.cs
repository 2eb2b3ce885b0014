/*
 * Builds DB2 z/OS utility TEMPLATE statements from rows of the quest.qctemplate_repo200 table,
 * read through the IConnection the caller supplies. ValidTemplateName first asks the connection
 * whether dataset template support is present, warning once if not, and then checks that a named
 * row exists. GenerateDSStatement loads each requested template through LoadTemplate, whose first
 * call runs GetRepoSQL to see whether the table has the three LIMIT columns and picks the matching
 * column list. When a template yields a LIMIT clause, GetLimitScript appends a second TEMPLATE
 * statement for the template that LIMIT names. Each query runs on a connection rolled back first
 * and released afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using IBM.Data.DB2;

using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Processing;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Utilities.Templates
{
	/// <summary>
	/// Caches per instance whether the LIMIT columns exist and whether template components are
	/// missing, so each of those checks reaches the database at most once for the life of the
	/// object.
	/// </summary>
	public sealed class UtilTemplateGenZOS
	{

		/// <summary>
		/// Cleared by CheckForInstalledComponents whatever its outcome, so the warning dialog
		/// appears at most once per instance.
		/// </summary>
		private bool m_CheckComps = true;
		/// <summary>
		/// Both column lists hold a {0} placeholder that LoadTemplate fills with the upper-cased
		/// name, with single quotes doubled.
		/// </summary>
		private readonly string m_repoSQL;
		private readonly string m_repoSQLV9;
		/// <summary>
		/// Null until GetRepoSQL runs; LoadTemplate calls GetRepoSQL before formatting this string.
		/// </summary>
		private string m_repoSQLToUse;
		private readonly string m_validnameSQL;
		/// <summary>
		/// Counts how many of the three LIMIT columns exist in the catalog; GetRepoSQL reads the
		/// single COUNT value.
		/// </summary>
		private readonly string m_repoCheckV9SQL;
		private bool m_NoCompsInstalled = false;
		/// <summary>
		/// Set before the catalog query runs, so if that query throws, later calls neither retry
		/// nor leave the base column list.
		/// </summary>
		private bool m_bRepoVersionChecked = false;
		private bool m_bRepoIsV9 = false;

		//--------------------------------------------------------------------------------
		//	I D e n t i f i e r s	F o r	S q l	T e x t	O r	M e m b e r	V a l u e s
		//--------------------------------------------------------------------------------
		// Following are the indexes to the returned SQL parms.
		private const short DSNMASK = 0;
		/// <summary>
		/// Each index must match the position of its column in both SELECT lists built in the
		/// constructor; the base list returns indexes 0 to 26 and only the v9 list adds 27 to 29.
		/// </summary>
		private const short UNITTYPE = 1;
		private const short DISPSTATUS = 2;
		private const short DISPNORMAL = 3;
		private const short DISPABNORMAL = 4;
		private const short DEVICETYPE = 5;
		private const short MODELDCB = 6;
		private const short BUFNO = 7;
		private const short VOLCOUNT = 8;
		private const short DATACLAS = 9;
		private const short MGMTCLAS = 10;
		private const short STORCLAS = 11;
		private const short DSVOLSER = 12;
		private const short GDGLIMIT = 13;
		private const short EXPDL = 14;
		private const short RETPD = 15;
		private const short PQTY = 16;
		private const short SQTY = 17;
		private const short SPACEUNIT = 18;
		private const short PCTPRIMARY = 19;
		private const short PCTSECONDARY = 20;
		private const short MAXPRIMARY = 21;
		private const short NBRSECONDARY = 22;
		private const short UNITCOUNT = 23;
		private const short STACK = 24;
		private const short JES3DD = 25;
		private const short TRTCH = 26;
		// Following index only returned for v9.
		private const short LIMITMAX = 27;
		private const short LIMITUNIT = 28;
		private const short LIMITNEW = 29;
				
		/// <summary>
		/// Only builds the SQL text; Connection stays null here and must be set before any method
		/// that queries.
		/// </summary>
		public UtilTemplateGenZOS()
		{
			m_repoSQL = "select " +
				"dsnmask, " +		// 0
				"unittype, " +		// 1
				"dispstatus, " +	// 2
				"dispnormal, " +	// 3
				"dispabnormal, " +	// 4
				"devicetype, " +	// 5
				"modeldcb, " +		// 6
				"bufno, " +			// 7
				"volcount, " +		// 8
				"dataclas, " +		// 9
				"mgmtclas, " +		// 10
				"storclas, " +		// 11
				"dsvolser, " +		// 12
				"gdglimit, " +		// 13
				"expdl, " +			// 14
				"retpd, " +			// 15
				"pqty, " +			// 16
				"sqty, " +			// 17
				"spaceunit, " +		// 18
				"pctprimary, " +	// 19
				"pctsecondary, " +	// 20
				"maxprimary, " +	// 21
				"nbrsecondary, " +	// 22
				"unitcount, " +		// 23
				"stack, " +			// 24
				"jes3dd, " +		// 25
				"trtch " +			// 26
				"from quest.qctemplate_repo200 " +
				"where name = '{0}' for fetch only with ur";
			m_repoSQLV9 = "select " +
				"dsnmask, " +		// 0
				"unittype, " +		// 1
				"dispstatus, " +	// 2
				"dispnormal, " +	// 3
				"dispabnormal, " +	// 4
				"devicetype, " +	// 5
				"modeldcb, " +		// 6
				"bufno, " +			// 7
				"volcount, " +		// 8
				"dataclas, " +		// 9
				"mgmtclas, " +		// 10
				"storclas, " +		// 11
				"dsvolser, " +		// 12
				"gdglimit, " +		// 13
				"expdl, " +			// 14
				"retpd, " +			// 15
				"pqty, " +			// 16
				"sqty, " +			// 17
				"spaceunit, " +		// 18
				"pctprimary, " +	// 19
				"pctsecondary, " +	// 20
				"maxprimary, " +	// 21
				"nbrsecondary, " +	// 22
				"unitcount, " +		// 23
				"stack, " +			// 24
				"jes3dd, " +		// 25
				"trtch, " +			// 26
				"limitmax, " +		// 27
				"limitunit, " +		// 28
				"limitnew " +		// 29
				"from quest.qctemplate_repo200 " +
				"where name = '{0}' for fetch only with ur";
			
			// Catalog names are compared in upper case; GetRepoSQL treats a count above 2, meaning
			// all three columns, as the v9 layout.
			m_repoCheckV9SQL = @"SELECT COUNT(*) FROM SYSIBM.SYSCOLUMNS 
        WHERE TBCREATOR = 'QUEST' AND TBNAME = 'QCTEMPLATE_REPO200'
        AND NAME IN ('LIMITMAX', 'LIMITUNIT', 'LIMITNEW')
        FOR FETCH ONLY WITH UR";

			// Used only to test whether a row with the given name exists; the selected value is
			// never read.
			m_validnameSQL =
				"select name from quest.qctemplate_repo200 where name = '{0}' for fetch only with ur";
		}

		public UtilTemplateGenZOS(IConnection _conn) : this()
		{
			Connection = _conn;
		}

		public IConnection Connection { get; set; }

		/// <summary>
		/// Returns null when no row matches the upper-cased name, otherwise a template filled from
		/// the first row by column index. Only the three LIMIT columns are tested for DBNull before
		/// they are read.
		/// </summary>
		private UtilTemplateZOS LoadTemplate(string _name)
		{
			UtilTemplateZOS template = null;

			// Must come before the string.Format below, because m_repoSQLToUse is unset until
			// GetRepoSQL has run once.
			GetRepoSQL();	//check for v9 compatibility and adjust SQL

			using (new Busy())
			{
				IDbConnection dbConnection = Connection.DbWithoutTransaction();

				// IN1C-00000D: Reduce Update Statement.
				// To prevent deadlocks in specific cases we can't create any locks on the
				// DBMS when executinggetters, because Toad can not hold the locks until all utility statements are completed.
				// Therefore schema information should already be extracted
				// and this transaction should only contain SELECT statements.
				Connection.RollbackConnection(dbConnection);

				try
				{
					using (IDbCommand statement = dbConnection.CreateCommand())
					{
						// Doubling quotes keeps the name inside the SQL literal: a name O'X
						// becomes where name = 'O''X'.
						statement.CommandText = string.Format(m_repoSQLToUse, _name.ToUpper().Replace("'", "''"));

						using (IDataReader reader = statement.ExecuteReader())
						{
							if (reader.Read())
							{
								template = new UtilTemplateZOS();
								template.Mask         = reader.GetString(DSNMASK);
								template.UnitType     = reader.GetString(UNITTYPE);
								template.Disp1        = reader.GetString(DISPSTATUS);
								template.Disp2        = reader.GetString(DISPNORMAL);
								template.Disp3        = reader.GetString(DISPABNORMAL);
								template.DeviceType   = reader.GetString(DEVICETYPE);
								template.ModelDCB     = reader.GetString(MODELDCB);
								template.BufNo        = reader.GetInt16(BUFNO);
								template.VolumeCount  = reader.GetInt16(VOLCOUNT);
								template.DataClass    = reader.GetString(DATACLAS);
								template.MgmtClass    = reader.GetString(MGMTCLAS);
								template.StorClass    = reader.GetString(STORCLAS);
								template.DSVolSer     = reader.GetString(DSVOLSER);
								template.GDGLimit     = reader.GetInt16(GDGLIMIT);
								template.Expdl        = reader.GetString(EXPDL);
								template.Retpd        = reader.GetString(RETPD);
								template.PriQty       = reader.GetInt32(PQTY);
								template.SecQty       = reader.GetInt32(SQTY);
								template.SpaceUnit    = reader.GetString(SPACEUNIT);
								template.PctPrimary   = reader.GetInt16(PCTPRIMARY);
								template.PctSecondary = reader.GetInt16(PCTSECONDARY);
								template.MaxPrimary   = reader.GetInt32(MAXPRIMARY);
								template.NumberSecondary = reader.GetInt16(NBRSECONDARY);
								template.UnitCount    = reader.GetString(UNITCOUNT);
								template.Stack        = reader.GetString(STACK);
								template.Jes3DD       = reader.GetString(JES3DD);
								template.Trtch        = reader.GetString(TRTCH);
								// Indexes 27 to 29 exist only in the v9 column list; otherwise the
								// constructor defaults stay (LimitMax -1, empty unit and new),
								// which keeps GenerateDSStatement from emitting LIMIT.
								if (m_bRepoIsV9)
								{
									if (!reader.IsDBNull(LIMITMAX))
									{
										template.LimitMax = reader.GetInt32(LIMITMAX);
									}
									if (!reader.IsDBNull(LIMITUNIT))
									{
										template.LimitUnit = reader.GetString(LIMITUNIT);
									}
									if (!reader.IsDBNull(LIMITNEW))
									{
										template.LimitNew = reader.GetString(LIMITNEW);
									}
								}
							}
						}
					}
				}
				catch (DB2Exception e)
				{
					// Only DB2Exception is wrapped; any other exception passes through unchanged,
					// and the finally block releases the connection in both cases.
					throw new DatabaseException(e.Message, Connection);
				}
				finally
				{
					Connection.Release(dbConnection);
				}
			}

			return template;
		}

		/// <summary>
		/// Chooses between the base and v9 column lists by asking the catalog how many LIMIT
		/// columns exist; returns at once after the first call.
		/// </summary>
		private void GetRepoSQL()
		{
			if (m_bRepoVersionChecked)
			{
				return;
			}

			// Base list first, so the base query stays in use when the catalog returns no row or a
			// count of 2 or less.
			m_repoSQLToUse = m_repoSQL;	// set to base
			m_bRepoVersionChecked = true;

			using (new Busy())
			{
				IDbConnection dbConnection = Connection.DbWithoutTransaction();

				// IN1C-00000D: Reduce Update Statement.
				// To prevent deadlocks in specific cases we can't create any locks on the
				// DBMS when executing getters, because Toad can not hold the locks until all utility statements are completed.
				// Therefore schema information should already be extracted
				// and this transaction should only contain SELECT statements.
				Connection.RollbackConnection(dbConnection);

				try
				{
					using (IDbCommand statement = dbConnection.CreateCommand())
					{
						statement.CommandText = m_repoCheckV9SQL;

						using (IDataReader reader = statement.ExecuteReader())
						{
							if (reader.Read())
							{
								int checkCount = reader.GetInt32(0);
								// A partial set, one or two of the three columns, is treated like
								// none and keeps the base column list.
								if (checkCount > 2)
								{
									m_bRepoIsV9 = true;
									m_repoSQLToUse = m_repoSQLV9;
								}
							}
						}
					}
				}
				catch (DB2Exception e)
				{
					throw new DatabaseException(e.Message, Connection);
				}
				finally
				{
					Connection.Release(dbConnection);
				}
			}
		}

        
        /// <summary>
        /// Casts Connection to DB2ToadConnection; when dataset templates are not supported it shows
        /// a modal OK warning and marks components as missing.
        /// </summary>
        private void CheckForInstalledComponents()
        {
            if (!((DB2ToadConnection)Connection).IsDatasetTemplateSupported())
            {

                // warn if not installed

                string warningMessage = Global.GetString(@"In order to generate template statements, the Quest DB2 z/OS Dataset Template components need to be installed.  Please refer to the Installation Guide for instructions on installing those components.{0}{0}The utility statement(s) will be generated without the required template statements.", Environment.NewLine);
          

                Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.Confirmations.HandledConfirmation, 
                    Quest.Toad.Gui.Confirmations.ConfirmationButtons.OK, 
                    System.Drawing.SystemIcons.Warning, 
                    Global.ApplicationTitle, 
                    warningMessage);

                m_NoCompsInstalled = true;
            }

            m_CheckComps = false;
        }

        /// <summary>
        /// Returns false without querying once components are known to be missing; otherwise true
        /// only when a row with the upper-cased, quote-doubled name exists.
        /// </summary>
        public bool ValidTemplateName(string _name)
		{
			bool valid = false;

            // The component check runs on the first call only; after it, m_CheckComps is false and
            // later calls skip straight to the lookup.
            if (m_CheckComps && !m_NoCompsInstalled)
            {
                CheckForInstalledComponents();
            }

            if (m_NoCompsInstalled)
            {
                return false;
            }


			using (new Busy())
			{
				IDbConnection dbConnection = Connection.DbWithoutTransaction();

				// IN1C-00000D: Reduce Update Statement.
				// To prevent deadlocks in specific cases we can't create any locks on the
				// DBMS when executing getters, because Toad can not hold the locks until all utility statements are completed.
				// Therefore schema information should already be extracted
				// and this transaction should only contain SELECT statements.
				Connection.RollbackConnection(dbConnection);

				try
				{
					using (IDbCommand statement = dbConnection.CreateCommand())
					{
						statement.CommandText = string.Format(m_validnameSQL, _name.ToUpper().Replace("'", "''"));

						using (IDataReader reader = statement.ExecuteReader())
						{
							if (reader.Read())
							{
								valid = true;
							}
						}
					}
				}
				catch (DB2Exception e)
				{
					throw new DatabaseException(e.Message, Connection);
				}
				finally
				{
					Connection.Release(dbConnection);
				}
			}

			return valid;
		}

        /// <summary>
        /// Stays false until ValidTemplateName has run the component check, so read it only after
        /// that call.
        /// </summary>
        public bool NoComponentsInstalled
        {
            get { return m_NoCompsInstalled; }
        }

		/// <summary>
		/// When _templateNames is not null it is indexed in step with _templates and must have at
		/// least as many entries. Any template that fails to load throws InformationException, and
		/// the text built so far is not returned.
		/// </summary>
		public string GenerateDSStatement(
			IList<UtilDSTemplateZOS> _templates,
			IList<string> _templateNames)
		{
			var generated = string.Empty;
			var lineFeed = System.Environment.NewLine;
			for (int i = 0; i < _templates.Count; i++)
			{
				UtilTemplateZOS template = LoadTemplate(_templates[i].Name);
				var parmStrings = new List<string>();

				if (template != null)
				{
					// Separates statements with a blank line; parmStrings is a fresh list on each
					// pass, so the Clear leaves it unchanged.
					if (!string.IsNullOrEmpty(generated))
					{
						parmStrings.Clear();
						generated = generated + lineFeed + lineFeed;
					}
					// Label precedence: the caller's name list, then the DDName, then the
					// repository name, each upper-cased.
					string templateName;
					if (_templateNames != null)
					{
						templateName = _templateNames[i].ToUpper();
					}
					else if (!string.IsNullOrEmpty(_templates[i].DDName))
					{
						templateName = _templates[i].DDName.ToUpper();
					}
					else
					{
						templateName = _templates[i].Name.ToUpper();
					}
					generated += $"TEMPLATE {templateName}";
					if (!string.IsNullOrEmpty(template.Mask))
					{
						parmStrings.Add($"DSN {template.Mask}");
					}
					if (!string.IsNullOrEmpty(template.DeviceType))
					{
						parmStrings.Add($"UNIT {template.DeviceType}");
					}
					if (!string.IsNullOrEmpty(template.ModelDCB))
					{
						parmStrings.Add($"MODELDCB {template.ModelDCB}");
					}
					if (template.BufNo > 0)
					{
						parmStrings.Add($"BUFNO {template.BufNo:D}");
					}
					if (!string.IsNullOrEmpty(template.DataClass))
					{
						parmStrings.Add($"DATACLAS {template.DataClass}");
					}
					if (!string.IsNullOrEmpty(template.MgmtClass))
					{
						parmStrings.Add($"MGMTCLAS {template.MgmtClass}");
					}
					if (!string.IsNullOrEmpty(template.StorClass))
					{
						parmStrings.Add($"STORCLAS {template.StorClass}");
					}
					// IN1C-000362: Issue with "EXPL" parameter in Template Dataset GENERATE.
					//
					// Expiration and Retention cannot be used both at the same time
					if (!string.IsNullOrEmpty(template.Retpd) && template.Retpd != "0")
					{
						// Reached only for a non-empty Retpd other than "0"; a Retpd of "0" is
						// treated as unset and falls through to the quoted EXPL branch.
						parmStrings.Add($"RETPD {template.Retpd}");
					}
					else if (!string.IsNullOrEmpty(template.Expdl))
					{
						parmStrings.Add($"EXPL '{template.Expdl}'");
					}
					if (template.VolumeCount > 0)
					{
						parmStrings.Add($"VOLCNT {template.VolumeCount:D}");
					}
					if (!string.IsNullOrEmpty(template.DSVolSer))
					{
						parmStrings.Add($"VOLUMES ({template.DSVolSer})");
					}
					if (template.GDGLimit > 0)
					{
						parmStrings.Add($"GDGLIMIT {template.GDGLimit:D}");
					}
					// Example: Disp1 "N", Disp2 "C", Disp3 "D" gives DISP(NEW,CATLG,DELETE), with
					// no space after DISP.
					if (template.HasDisposition)
					{
						parmStrings.Add($"DISP{template.Disposition}");
					}
					// Example for "D": PriQty 10, SecQty 5, SpaceUnit "CYL  " gives SPACE (10,5)
					// CYL. For "T", STACK is YES only when Stack is exactly "Y".
					switch (template.UnitType)
					{
						case "D":
							parmStrings.Add($"SPACE ({template.PriQty:D},{template.SecQty:D}) {template.SpaceUnit.TrimEnd()}");
							break;
						case "T":
							parmStrings.Add($"STACK {(template.Stack == "Y"? "YES" : "NO")}");
							parmStrings.Add($"TRTCH {template.Trtch}");
							break;
						default:
							break;		// all other device types required nothing else
					}
					// limit parms
					var limitGenerated = false;
					// Every condition must hold: the entry allows LIMIT, the v9 columns were read,
					// the connection is V91 or later, LimitMax is positive (the -1 default fails)
					// and both LimitUnit and LimitNew are non-empty.
					if (_templates[i].LimitSupported
						&& m_bRepoIsV9
						&& Connection.Version >= Constants.Versions.V91
						&& template.LimitMax > 0
						&& !string.IsNullOrEmpty(template.LimitUnit)
						&& !string.IsNullOrEmpty(template.LimitNew))
					{
						// The template named in LIMIT must match the label that GetLimitScript
						// gives to the extra statement. That is DDNameLimit when it is set (it is
						// upper-cased in both places), otherwise LimitNew.
						var limitTemplateName = template.LimitNew;
						if (!string.IsNullOrEmpty(_templates[i].DDNameLimit))
						{
							limitTemplateName = _templates[i].DDNameLimit.ToUpper();
						}
						// Example: LimitMax 100, LimitUnit "CYL ", LimitNew "T2" and no
						// DDNameLimit give LIMIT (100 CYL, T2).
						parmStrings.Add($"LIMIT ({template.LimitMax:D} {template.LimitUnit.TrimEnd()}, " +
							$"{limitTemplateName})");
						limitGenerated = true;
					}
					foreach (var parmString in parmStrings)
					{
						// Each parameter goes on its own line indented two spaces below the
						// TEMPLATE line, and the terminator follows the last one directly.
						generated = generated + lineFeed + "  " + parmString;
					}
					generated += Connection.StatementTerminator;
					// The extra statement comes after this statement's terminator; GetLimitScript
					// opens it with its own blank line.
					if (limitGenerated)
					{
						var moreTemplate = GetLimitScript(
							template.LimitNew,
							_templates[i].DDNameLimit);
						generated += moreTemplate;
					}
				}
				else
				{
					throw new InformationException(
						Global.GetString("Unable to load template: {0}", _templates[i]));
				}
			}
			return generated;
		}

		//-----------------------------------------------------------------------------
		public string GetLimitScript(string name, string ddnameLimit)
		//-----------------------------------------------------------------------------
		{
			// Produces one TEMPLATE statement for the named template, with the same parameter
			// rules as GenerateDSStatement but no LIMIT clause, so a LIMIT chain never goes deeper
			// than one extra statement.
			UtilTemplateZOS template = LoadTemplate(name);
			var parmStrings = new List<string>();
			var generated = "";
			var lineFeed = System.Environment.NewLine;
			if (template != null)
			{
				// The two line feeds separate this statement from the terminator of the statement
				// that referenced it.
				generated = generated + lineFeed + lineFeed;
				string templateName = name;
				if (!string.IsNullOrEmpty(ddnameLimit))
				{
					// DDNameLimit is upper-cased the same way GenerateDSStatement does for its
					// LIMIT clause, so both name the same label; a bare name is used unchanged.
					templateName = ddnameLimit.ToUpper();
				}
				generated += $"TEMPLATE {templateName}";
				if (!string.IsNullOrEmpty(template.Mask))
				{
					parmStrings.Add($"DSN {template.Mask}");
				}
				if (!string.IsNullOrEmpty(template.DeviceType))
				{
					parmStrings.Add($"UNIT {template.DeviceType}");
				}
				if (!string.IsNullOrEmpty(template.ModelDCB))
				{
					parmStrings.Add($"MODELDCB {template.ModelDCB}");
				}
				if (template.BufNo > 0)
				{
					parmStrings.Add($"BUFNO {template.BufNo:D}");
				}
				if (!string.IsNullOrEmpty(template.DataClass))
				{
					parmStrings.Add($"DATACLAS {template.DataClass}");
				}
				if (!string.IsNullOrEmpty(template.MgmtClass))
				{
					parmStrings.Add($"MGMTCLAS {template.MgmtClass}");
				}
				if (!string.IsNullOrEmpty(template.StorClass))
				{
					parmStrings.Add($"STORCLAS {template.StorClass}");
				}
				// IN1C-000362: Issue with "EXPL" parameter in Template Dataset GENERATE.
				//
				// Expiration and Retention cannot be used both at the same time
				if (!string.IsNullOrEmpty(template.Retpd) && template.Retpd != "0")
				{
					parmStrings.Add($"RETPD {template.Retpd}");
				}
				else if (!string.IsNullOrEmpty(template.Expdl))
				{
					parmStrings.Add($"EXPL '{template.Expdl}'");
				}
				if (template.VolumeCount > 0)
				{
					parmStrings.Add($"VOLCNT {template.VolumeCount:D}");
				}
				if (!string.IsNullOrEmpty(template.DSVolSer))
				{
					parmStrings.Add($"VOLUMES ({template.DSVolSer})");
				}
				if (template.GDGLimit > 0)
				{
					parmStrings.Add($"GDGLIMIT {template.GDGLimit:D}");
				}
				if (template.HasDisposition)
				{
					parmStrings.Add($"DISP{template.Disposition}");
				}
				switch (template.UnitType)
				{
					case "D":
						parmStrings.Add($"SPACE ({template.PriQty:D},{template.SecQty:D}) {template.SpaceUnit.TrimEnd()}");
						break;
					case "T":
						parmStrings.Add($"STACK {(template.Stack == "Y"? "YES" : "NO")}");
						parmStrings.Add($"TRTCH {template.Trtch}");
						break;
					default:
						break;		// all other device types required nothing else
				}
				foreach (var parmString in parmStrings)
				{
					generated = generated + lineFeed + "  " + parmString;
				}
				generated += Connection.StatementTerminator;
			}
			else
			{
				// Raised when the name taken from LIMITNEW has no row in the repository table.
				throw new InformationException(
					Global.GetString("Unable to load LIMITNEW referenced template: {0}", name));
			}
			return generated;
		}
	}

	/// <summary>
	/// Holds one repository row as read by LoadTemplate; the three disposition codes stay raw and
	/// are only translated when Disposition is read.
	/// </summary>
	public sealed class UtilTemplateZOS
	{
		#region private data
		private string m_disp1;
		private string m_disp2;
		private string m_disp3;
		#endregion

		/// <summary>
		/// Defaults keep a template read without the v9 columns from ever meeting the LIMIT
		/// conditions in GenerateDSStatement.
		/// </summary>
		public UtilTemplateZOS()
		{
			LimitMax = -1;
			LimitNew = "";
			LimitUnit = "";
		}
		public string Mask { get; set; }
		public string UnitType { get; set; }
		public string Disposition
		{
			// Always yields three comma-separated slots, blank where a code is missing or unknown:
			// only Disp1 "S" gives (SHR,,).
			get { return "(" + XlateDisp(m_disp1) + "," + XlateDisp(m_disp2) + "," + XlateDisp(m_disp3) + ")"; }
		}
		public bool HasDisposition
		{
			// True when any of the three raw codes is non-empty, even if XlateDisp cannot
			// translate it.
			get { return !(string.IsNullOrEmpty(m_disp1) && string.IsNullOrEmpty(m_disp2) && string.IsNullOrEmpty(m_disp3)); }
		}
		public string Disp1
		{
			get {return m_disp1;}
			set { m_disp1 = value; }
		}
		public string Disp2
		{
			get { return m_disp2; }
			set { m_disp2 = value; }
		}
		public string Disp3
		{
			get { return m_disp3; }
			set { m_disp3 = value; }
		}
		/// <summary>
		/// Matches exact, case-sensitive one-letter codes or full words with no trimming, so "n" or
		/// "N " yields an empty string, as do null and unknown values.
		/// </summary>
		public string XlateDisp(string _val)
		{
			if (_val == null)
			{
				return "";
			}
			if ((_val.Equals("N")) || (_val.Equals("NEW")))
			{
				return "NEW";
			}
			if ((_val.Equals("O")) || (_val.Equals("OLD")))
			{
				return "OLD";
			}
			if ((_val.Equals("S")) || (_val.Equals("SHR")))
			{
				return "SHR";
			}
			if ((_val.Equals("M")) || (_val.Equals("MOD")))
			{
				return "MOD";
			}
			if ((_val.Equals("D")) || (_val.Equals("DEL")) || (_val.Equals("DELETE")))
			{
				return "DELETE";
			}
			if ((_val.Equals("C")) || (_val.Equals("CATLG")))
			{
				return "CATLG";
			}
			if ((_val.Equals("U")) || (_val.Equals("UNCATLG")))
			{
				return "UNCATLG";
			}
			if ((_val.Equals("K")) || (_val.Equals("KEEP")))
			{
				return "KEEP";
			}
			return "";
		}
		public string DeviceType { get; set; }
		public string ModelDCB { get; set; }
		public short BufNo { get; set; }
		public short VolumeCount { get; set; }
		public string DataClass { get; set; }
		public string MgmtClass { get; set; }
		public string StorClass { get; set; }
		public string DSVolSer { get; set; }
		public short GDGLimit { get; set; }
		public string Expdl { get; set; }
		public string Retpd { get; set; }
		public int PriQty { get; set; }
		public int SecQty { get; set; }
		public string SpaceUnit { get; set; }
		public short PctPrimary { get; set; }
		public short PctSecondary { get; set; }
		public int MaxPrimary { get; set; }
		public short NumberSecondary { get; set; }
		public string UnitCount { get; set; }
		public string Stack { get; set; }
		public string Jes3DD { get; set; }
		public string Trtch { get; set; }
		// v9 values
		public int LimitMax { get; set; }
		public string LimitUnit { get; set; }
		public string LimitNew { get; set; }
	}
}
