/*
 * Create and alter editor for an ASE database. Initialize loads the editable option set
 * (_dbOptions) and a snapshot of it (_originalOptions). GetScript turns the controls and the
 * option set into a batch script run from master: CREATE or ALTER DATABASE, an optional encryption
 * statement, per-option settings and, on older servers, a checkpoint. PopulateDevices rebuilds the
 * device checklist whenever the in-memory or empty-device filters change or Refresh is clicked.
 * The CheckedChanged handlers keep mutually exclusive creation flags and their dependent groups
 * consistent.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Notification;
using Quest.Toad.SAP.Doe.ASE.Device;
using Quest.Toad.SAP.Doe.Base;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Device;
using Quest.Toad.SAP.Trl.ASE.EncryptionKey;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Doe.ASE.Database
{
	public sealed class DatabaseEditForm : SybaseBaseDoeForm
	{
		Container components = null;
        DoePageControl doeGeneral;
		/// <summary>
		/// Baseline copy of _dbOptions cloned in Initialize; in alter mode GetScript emits only the
		/// options whose values differ from it and detects an encryption on/off change against it.
		/// </summary>
		DatabaseOption _originalOptions;
        /// <summary>
        /// Backing list for clbDevices; PopulateDevices clears and refills this same instance, so
        /// the DeviceConfiguration items the user edited are discarded on every repopulate.
        /// </summary>
        private readonly List<DeviceConfiguration> _deviceConfigurations = new List<DeviceConfiguration>();
        private DoePageControl doeDevice;
		TextEdit databaseEdit;
		ToadLabel toadLabel1;
		PanelControl panelDevice;
		CheckEdit ceDefault;
		CheckedListBoxControl clbDevices;
		Quest.Toad.GlobalizedProperties.LivePropertyGrid lpgDevice;
		GroupControl optionsGroup;
		CheckEdit ceProxyUpdate;
		CheckEdit ceForLoad;
		CheckEdit ceInMemory;
		CheckEdit ceTemporary;
		GroupControl templateGroup;
		Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox dbTemplateCombo;
		CheckEdit ceDbTemplate;
		GroupControl durabilityGroup;
		ComboBoxEdit cbDurability;
		DoePageControl doeOptions;
		Quest.Toad.GlobalizedProperties.LivePropertyGrid optionsPropertyGrid;
		/// <summary>
		/// Object bound to optionsPropertyGrid; grid edits land here directly and GetScript reads
		/// the requested option values from it.
		/// </summary>
		private readonly DatabaseOption _dbOptions = new DatabaseOption();
		CheckEdit ceEmptyDevices;
		GroupControl gDefaultLocation;
		TextEdit teDefaultLocation;

	    public DatabaseEditForm()
		{
			InitializeComponent();
			DatabaseType = Global.GetString("Database");
		}

	    protected override void Initialize()
	    {
		    // In-memory, template and durability controls exist only for 15.5.0 and later servers;
		    // on older servers they are hidden.
		    ceInMemory.Visible = templateGroup.Visible = durabilityGroup.Visible = Connection.Version >= new DatabaseVersion("15.5.0");
		    dbTemplateCombo.Trl = new DatabaseListTrl(Connection);
		    optionsPropertyGrid.Enabled = true;
		    PopulateDevices(false);
		    DatabaseEncryptionTrl databaseEncryption = null;
		    // Encryption details are read only when editing or copying an existing database on a
		    // 16.0+ server; otherwise SetData receives null.
		    if (IsAlter || IsCreateLike)
		    {
			    if (Connection.Version >= new DatabaseVersion("16.0"))
			    {
				    databaseEncryption = ((DatabaseTrl)Trl).DatabaseEncryption;
			    }
		    }

		    // In alter mode the name and creation flags are locked, since the alter branch of
		    // GetScript does not read them; ceDefault is cleared so that any checked devices are
		    // used to extend the database.
		    if (IsAlter)
		    {
			    databaseEdit.Text = Trl.Name;
			    databaseEdit.Enabled = false;
			    optionsGroup.Enabled = false;
			    durabilityGroup.Enabled = false;
			    ceDefault.Checked = ceDefault.Enabled = false;
			    ceInMemory.Checked = ((DatabaseTrl) Trl).DatabaseData.IsInMemory;
			    DatabaseOptionTrl dbOption = (DatabaseOptionTrl)DatabaseOptionTrl.CreateTrl(((DatabaseTrl) Trl), Connection);
			    // The cache is invalidated before SetData reads the options.
			    dbOption.InvalidateCache();
			    _dbOptions.SetData(dbOption, databaseEncryption);
			    _dbOptions.IsAlter = true;
			    // The snapshot is cloned after IsAlter is set, so it matches the current option
			    // state that the alter comparisons need.
			    _originalOptions = (DatabaseOption) _dbOptions.Clone();
		    }

		    // Create-like mode seeds options from the source database but leaves the name editable
		    // for the new database.
		    if (IsCreateLike)
		    {
			    databaseEdit.Enabled = true;
			    DatabaseOptionTrl dbOption = (DatabaseOptionTrl)DatabaseOptionTrl.CreateTrl(((DatabaseTrl) Trl), Connection);
			    _dbOptions.SetData(dbOption, databaseEncryption);
			    _originalOptions = (DatabaseOption) _dbOptions.Clone();
		    }

		    // Plain create seeds options from the server's model database, matched
		    // case-insensitively; if reading them fails, the grid is disabled and _dbOptions keeps
		    // its defaults.
		    if (IsCreate)
		    {
			    DatabaseListTrl databases = new DatabaseListTrl(Connection);
			    foreach (ITrl trl in databases.GetTrls())
			    {
				    if (trl.Name.Equals("model", StringComparison.InvariantCultureIgnoreCase))
				    {
					    try
					    {
						    DatabaseOptionTrl option = (DatabaseOptionTrl) DatabaseOptionTrl.CreateTrl((DatabaseTrl) trl, Connection);
						    option.InvalidateCache();
						    _dbOptions.SetData(option, null);
					    }
					    catch
					    {
						    _originalOptions = null;
						    optionsPropertyGrid.Enabled = false;
					    }
				    }
			    }

			    // GetScript evaluates _originalOptions in every mode, because the Equals test
			    // comes first in each condition, so this clone must exist even for create.
			    _originalOptions = (DatabaseOption) _dbOptions.Clone();
		    }

		    // The temporary flag applies only to 15.0+ servers.
		    ceTemporary.Visible = Trl.Connection.Version >= new DatabaseVersion(15, 0, 0);
		    optionsPropertyGrid.SelectedObject = _dbOptions;
	    }

	    /// <summary>
	    /// Filters the server devices to entries with ControlType 0. When ceEmptyDevices is
	    /// checked, devices with zero free space are skipped. Devices are kept only when their
	    /// in-memory flag equals ceInMemory.Checked. Passing true re-queries instead of using the
	    /// cached list.
	    /// </summary>
	    private void PopulateDevices(bool invalidate)
		{
			clbDevices.BeginUpdate();
			try
			{
				clbDevices.Items.Clear();
				_deviceConfigurations.Clear();
				// The data source is detached before the shared list is refilled, so the control
				// never binds to a half-built list.
				clbDevices.DataSource = null;
				DeviceListTrl deviceList = new DeviceListTrl(Trl.Connection);
				if (invalidate)
				{
					deviceList.InvalidateCache();
				}
				foreach (ITrl trl in deviceList.GetTrls())
				{
					DeviceTrl device = (DeviceTrl)trl;
					if (device.ControlType == 0)
					{
						if (!ceEmptyDevices.Checked || (device.FreeSpace != 0))
						{
							if ((ceInMemory.Checked && device.IsInMemory) || (!ceInMemory.Checked && !device.IsInMemory))
							{
								// Each entry defaults to the device's whole free space in MB, and
								// lpgDevice lets the user change it. Convert.ToInt32 throws
								// OverflowException when the value is outside the Int32 range. The
								// display text is tab-separated: name, total size and unit, free
								// space and unit, default flag.
								_deviceConfigurations.Add(new DeviceConfiguration 
									{Name = device.Name
									, DisplayName = string.Format("{0}\tSize:{1}{2}\tFree:{3}{4}\tDefault:{5}"
									, device.Name, device.TotalSize, device.TotalSizeUoM, device.FreeSpace, device.FreeSpaceUoM, device.IsDefaultDisk)
									, Size = Convert.ToInt32(device.FreeSpace), SizeModifier = DeviceConfiguration.UnitOfMeasure.MB
									});
							}
						}
					}
				}
				// With no matches the DataSource stays null and the list is empty; otherwise the
				// first entry is selected so its settings can be shown in lpgDevice.
				if (_deviceConfigurations.Count > 0)
				{
					clbDevices.DataSource = _deviceConfigurations;
					clbDevices.DisplayMember = "DisplayName";
					clbDevices.SetSelected(0, true);
				}
			}
			finally
			{
				// EndUpdate runs in finally so the list redraws even if the device query throws.
				clbDevices.EndUpdate();
			}
		}

	    protected override bool HandleType(ITrl trl)
		{
			// The form accepts only DatabaseTrl objects.
			return trl is DatabaseTrl;
		}

	    /// <summary>
	    /// Validation runs first; if CheckForErrors finds any errors, the result holds only a
	    /// notice and no SQL. Otherwise the statements are built in order: USE master and CREATE or
	    /// ALTER, then the encryption statement, then the database option settings, then any
	    /// checkpoint.
	    /// </summary>
	    public override ScriptInfo GetScript()
		{
			ScriptInfo script = new ScriptInfo();
			CheckForErrors(script);
			NotificationInfo notificationInfo = IsAlter ? new NotificationInfo(ObjectActivity.ALTER, Trl)
													 : new NotificationInfo(ObjectActivity.CREATE, Trl);
			if (script.Errors.Count > 0)
			{
				notificationInfo.Append(Global.GetString("-- Errors encountered generating script"));
				notificationInfo.Append("\n");
				notificationInfo.Append(Global.GetString("-- Select items in the error list to the left"));
				script.NotificationInfo.Add(notificationInfo);
				return script;
			}

			// Checked devices count only when ceDefault is unchecked; they cast to
			// DeviceConfiguration because _deviceConfigurations is the list's data source.
			List<DeviceConfiguration> _deviceConfigs = new List<DeviceConfiguration>();
			if (!ceDefault.Checked)
			{
				if (clbDevices.CheckedItems.Count > 0)
				{
					_deviceConfigs.AddRange(clbDevices.CheckedItems.Cast<DeviceConfiguration>());
				}
			}
			string templateName = null;
			if (ceDbTemplate.Checked)
			{
				templateName = dbTemplateCombo.Text;
			}
			string encryptionKeyName = string.Empty;
			string encryptionKeyOwner = string.Empty;
			// A key name and owner are passed only for a disk database with encryption requested
			// and a key chosen; otherwise empty strings are passed.
			if (!ceInMemory.Checked && _dbOptions.EncryptDatabase && _dbOptions.EncryptionKey != null)
			{
				encryptionKeyName = _dbOptions.EncryptionKey.Name;
				encryptionKeyOwner = ((EncryptionKeyTrl) _dbOptions.EncryptionKey).EncryptionKeyData.Owner;
			}
			string masterPassword = string.Empty;
			string masterKeyOwner = string.Empty;
			// The master key owner comes from master's key list. SingleOrDefault yields null when
			// there is no master key, which gives an empty owner, and throws when there are
			// several.
			if (!ceInMemory.Checked && _dbOptions.EncryptDatabase && !string.IsNullOrEmpty(_dbOptions.MasterPassword))
			{
				masterPassword = _dbOptions.MasterPassword;
				EncryptionKeyTrl masterKey = (EncryptionKeyTrl) new EncryptionKeyListTrl("master", Connection).GetTrls().SingleOrDefault(s => ((EncryptionKeyTrl) s).EncryptionKeyData.IsMasterKey);
				masterKeyOwner = masterKey != null ? masterKey.EncryptionKeyData.Owner : string.Empty;
			}
			AseSqlBuilder sql = new AseSqlBuilder(Connection){ Batch = true};
			StringBuilder encryptSql = new StringBuilder();
			if (IsAlter)
			{
				// Without checked devices the alter script starts with only USE master, and the
				// other parts are appended after it.
				if (_deviceConfigs.Count > 0)
				{
					sql.Use("master").AlterDatabase(databaseEdit.Text, _deviceConfigs);
				}
				else
				{
					sql.Use("master");
				}
				if (!string.IsNullOrEmpty(masterPassword))
				{
					// The session switches to the key owner before setting the password. Single
					// quotes are doubled, so ab'c is emitted as 'ab''c'.
					sql.Append(string.Format("setuser \"{0}\"\n{1}\n", masterKeyOwner, Connection.BatchTerminator));
					sql.Append(string.Format("SET ENCRYPTION PASSWD '{0}' FOR KEY MASTER\n\n", masterPassword.Replace("'", "''")));
				}
				// Encrypt or decrypt is emitted only when the flag differs from the snapshot and a
				// key is set. Otherwise the first true flag among resume encryption, resume
				// decryption, suspend encryption and suspend decryption wins. PARALLEL is added
				// only to encrypt, decrypt and resume decryption.
				if (_dbOptions.EncryptDatabase != _originalOptions.EncryptDatabase && _dbOptions.EncryptionKey != null)
				{
					if (_dbOptions.EncryptDatabase)
					{
						encryptSql.AppendFormat("[alter]\nENCRYPT WITH {0}.{1}", ((EncryptionKeyTrl) _dbOptions.EncryptionKey).EncryptionKeyData.Owner,
						                        _dbOptions.EncryptionKey.Name);
					}
					else
					{
						encryptSql.Append("[alter]\nDECRYPT");
					}
					if (_dbOptions.DegreeOfParallelism.HasValue)
					{
						encryptSql.AppendFormat(" PARALLEL {0}", _dbOptions.DegreeOfParallelism.Value);
					}
				}
				else if (_dbOptions.ResumeEncryption)
				{
					encryptSql.Append("[alter]\nRESUME ENCRYPTION");
				}
				else if (_dbOptions.ResumeDecryption)
				{
					encryptSql.Append("[alter]\nRESUME DECRYPTION");
					if (_dbOptions.DegreeOfParallelism.HasValue)
					{
						encryptSql.AppendFormat(" PARALLEL {0}", _dbOptions.DegreeOfParallelism.Value);
					}
				}
				else if (_dbOptions.SuspendEncryption)
				{
					encryptSql.Append("[alter]\nSUSPEND ENCRYPTION");
				}
				else if (_dbOptions.SuspendDecryption)
				{
					encryptSql.Append("[alter]\nSUSPEND DECRYPTION");
				}
				if (encryptSql.Length > 0)
				{
					// The [alter] placeholder is filled with the loaded database's name, quoted if
					// the scheme requires it, not with the text box value; the batch terminator
					// closes the statement.
					string dbName = ((DatabaseTrl) Trl).DatabaseName;
					if (Connection.Scheme.NeedsQuoteInSql(Connection, dbName))
					{
						dbName = Connection.Scheme.Quote(Connection, dbName, true);
					}
					encryptSql = encryptSql.Replace("[alter]", string.Format("ALTER DATABASE {0}", dbName))
						.AppendFormat("\n{0}\n", Connection.BatchTerminator);
				}
			}
			else
			{
				// Durability is passed as the combo's item index cast to short, so the order of
				// the combo items is significant.
				sql.Use("master").CreateDatabase(databaseEdit.Text, templateName, ceTemporary.Checked, ceInMemory.Checked, ceForLoad.Checked, ceProxyUpdate.Checked, ceDefault.Checked, teDefaultLocation.Text, (short)cbDurability.SelectedIndex, _deviceConfigs, encryptionKeyName, encryptionKeyOwner, masterPassword, masterKeyOwner);
			}
			
			// In create mode encryptSql is empty, so only an empty line is added.
			sql.AppendLine(encryptSql.ToString());

			AseSqlBuilder optionsSql = new AseSqlBuilder(Connection){Batch = true};
			// The rule repeated for every option: in alter mode a setting is emitted when it
			// differs from the snapshot, in either direction; in create modes it is emitted only
			// when true. For example, altering ReadOnly from false to true emits "read only" True,
			// while creating with ReadOnly false emits nothing. && binds tighter than ||.
			if (!_dbOptions.AbortOnTransactionLogFull.Equals(_originalOptions.AbortOnTransactionLogFull) && IsAlter
				|| (_dbOptions.AbortOnTransactionLogFull && (IsCreate || IsCreateLike)))
			{
				optionsSql.SetDbOption(databaseEdit.Text, "abort tran on log full", _dbOptions.AbortOnTransactionLogFull.ToString());
			}
			if (!_dbOptions.AllowNullsByDefault.Equals(_originalOptions.AllowNullsByDefault) && IsAlter
				|| (_dbOptions.AllowNullsByDefault && (IsCreate || IsCreateLike)))
			{
				optionsSql.SetDbOption(databaseEdit.Text, "allow nulls by default", _dbOptions.AllowNullsByDefault.ToString());
			}
			if (!_dbOptions.AsyncLogService.Equals(_originalOptions.AsyncLogService) && IsAlter
				|| (_dbOptions.AsyncLogService && (IsCreate || IsCreateLike)))
			{
				optionsSql.SetDbOption(databaseEdit.Text, "async log service", _dbOptions.AsyncLogService.ToString());
			}
			if (!_dbOptions.AutoIdentity.Equals(_originalOptions.AutoIdentity) && IsAlter
				|| (_dbOptions.AutoIdentity && (IsCreate || IsCreateLike)))
			{
				optionsSql.SetDbOption(databaseEdit.Text, "auto identity", _dbOptions.AutoIdentity.ToString());
			}
			if (!_dbOptions.DBOUseOnly.Equals(_originalOptions.DBOUseOnly) && IsAlter
				|| (_dbOptions.DBOUseOnly && (IsCreate || IsCreateLike)))
			{
				optionsSql.SetDbOption(databaseEdit.Text, "dbo use only", _dbOptions.DBOUseOnly.ToString());
			}
			if (!_dbOptions.DDLInTransaction.Equals(_originalOptions.DDLInTransaction) && IsAlter
				|| (_dbOptions.DDLInTransaction && (IsCreate || IsCreateLike)))
			{
				optionsSql.SetDbOption(databaseEdit.Text, "ddl in tran", _dbOptions.DDLInTransaction.ToString());
			}
			// Delayed commit is considered only on 15.0+ servers, scratch database only on
			// 12.5.4+.
			if ((!_dbOptions.DelayedCommit.Equals(_originalOptions.DelayedCommit)
				 && Connection.Version >= new DatabaseVersion(15, 0, 0) && IsAlter)
				|| (_dbOptions.DelayedCommit
					&& (IsCreate || IsCreateLike)
					&& Connection.Version >= new DatabaseVersion(15, 0, 0)))
			{
				optionsSql.SetDbOption(databaseEdit.Text, "delayed commit", _dbOptions.DelayedCommit.ToString());
			}
			if (!_dbOptions.IdentityInNonUniqueIndex.Equals(_originalOptions.IdentityInNonUniqueIndex) && IsAlter
				|| (_dbOptions.IdentityInNonUniqueIndex && (IsCreate || IsCreateLike)))
			{
				optionsSql.SetDbOption(databaseEdit.Text, "identity in nonunique index", _dbOptions.IdentityInNonUniqueIndex.ToString());
			}
			if (!_dbOptions.NoCheckpointOnRecovery.Equals(_originalOptions.NoCheckpointOnRecovery) && IsAlter
				|| (_dbOptions.NoCheckpointOnRecovery && (IsCreate || IsCreateLike)))
			{
				optionsSql.SetDbOption(databaseEdit.Text, "no chkpt on recovery", _dbOptions.NoCheckpointOnRecovery.ToString());
			}
			if (!_dbOptions.NoFreeSpaceAcctg.Equals(_originalOptions.NoFreeSpaceAcctg) && IsAlter
				|| (_dbOptions.NoFreeSpaceAcctg && (IsCreate || IsCreateLike)))
			{
				optionsSql.SetDbOption(databaseEdit.Text, "no free space acctg", _dbOptions.NoFreeSpaceAcctg.ToString());
			}
			if (!_dbOptions.ReadOnly.Equals(_originalOptions.ReadOnly) && IsAlter
				|| (_dbOptions.ReadOnly && (IsCreate || IsCreateLike)))
			{
				optionsSql.SetDbOption(databaseEdit.Text, "read only", _dbOptions.ReadOnly.ToString());
			}

			if ((!_dbOptions.ScratchDatabase.Equals(_originalOptions.ScratchDatabase)
				 && Connection.Version >= new DatabaseVersion(12, 5, 4) && IsAlter)
				|| (_dbOptions.ScratchDatabase
					&& (IsCreate || IsCreateLike)
					&& Connection.Version >= new DatabaseVersion(12, 5, 4)))
			{
				optionsSql.SetDbOption(databaseEdit.Text, "scratch database", _dbOptions.ScratchDatabase.ToString());
			}

			if (!_dbOptions.SelectIntoBulkCopy.Equals(_originalOptions.SelectIntoBulkCopy) && IsAlter
				|| (_dbOptions.SelectIntoBulkCopy && (IsCreate || IsCreateLike)))
			{
				optionsSql.SetDbOption(databaseEdit.Text, "select into/bulkcopy/pllsort", _dbOptions.SelectIntoBulkCopy.ToString());
			}
			if (!_dbOptions.SingleUser.Equals(_originalOptions.SingleUser) && IsAlter
				|| (_dbOptions.SingleUser && (IsCreate || IsCreateLike)))
			{
				optionsSql.SetDbOption(databaseEdit.Text, "single user", _dbOptions.SingleUser.ToString());
			}
			if (!_dbOptions.TruncateLogOnCheckpoint.Equals(_originalOptions.TruncateLogOnCheckpoint) && IsAlter
				|| (_dbOptions.TruncateLogOnCheckpoint && (IsCreate || IsCreateLike)))
			{
				optionsSql.SetDbOption(databaseEdit.Text, "trunc log on chkpt", _dbOptions.TruncateLogOnCheckpoint.ToString());
			}
			if (!_dbOptions.UniqueAutoIdentityIndex.Equals(_originalOptions.UniqueAutoIdentityIndex) && IsAlter
				|| (_dbOptions.UniqueAutoIdentityIndex && (IsCreate || IsCreateLike)))
			{
				optionsSql.SetDbOption(databaseEdit.Text, "unique auto_identity index", _dbOptions.UniqueAutoIdentityIndex.ToString());
			}

			// A checkpoint follows option changes only on servers below 15.0: up to 12.5.0 a bare
			// checkpoint, after that the named form, e.g. 12.5.4 gives "checkpoint mydb".
			if (Connection.Version <= new DatabaseVersion(12, 5, 0) && !string.IsNullOrEmpty(optionsSql.ToString()))
			{
				optionsSql.AppendLine(string.Format("checkpoint"))
					.AppendLine(Connection.BatchTerminator);
			}
			else if (Connection.Version < new DatabaseVersion(15, 0, 0) && !string.IsNullOrEmpty(optionsSql.ToString()))
			{
				optionsSql.AppendLine(string.Format("checkpoint {0}", databaseEdit.Text))
					.AppendLine(Connection.BatchTerminator);
			}

			sql.AppendLine(optionsSql.ToString());
			// In alter mode, no option changes, no added devices, no master password and no
			// encryption statement mean nothing to run, so only a notice is shown in place of the script.
			if (IsAlter && string.IsNullOrEmpty(optionsSql.ToString()) && _deviceConfigs.Count == 0 && string.IsNullOrEmpty(masterPassword) && encryptSql.Length <= 0)
			{
				notificationInfo.Append(Global.GetString("-- No changes detected."));
			}
			else
			{
				notificationInfo.Append(sql.ToString());
			}

			script.NotificationInfo.Add(notificationInfo);
			return script;
		}

		/// <summary>
		/// Each error carries its page and control so that selecting it navigates there. A device
		/// is required only in create modes without the default-device option.
		/// </summary>
		private void CheckForErrors(ScriptInfo script)
		{
			if (string.IsNullOrEmpty(databaseEdit.Text))
			{	
				ScriptError error = new ScriptError(Global.GetString("Missing Database Name"),
				                                    Global.GetString("You need to enter a database name"),
				                                    doeGeneral, databaseEdit, null);
				script.Errors.Add(error);
			}
			if (!ceDefault.Checked && (clbDevices.CheckedItems.Count <= 0) && !IsAlter)
			{
				ScriptError error = new ScriptError(Global.GetString("Device must be selected"),
				                                    Global.GetString("Device must be selected when not using default"),
				                                    doeDevice, clbDevices, null);
				script.Errors.Add(error);
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseEditForm));
            this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.gDefaultLocation = new DevExpress.XtraEditors.GroupControl();
            this.teDefaultLocation = new DevExpress.XtraEditors.TextEdit();
            this.durabilityGroup = new DevExpress.XtraEditors.GroupControl();
            this.cbDurability = new DevExpress.XtraEditors.ComboBoxEdit();
            this.templateGroup = new DevExpress.XtraEditors.GroupControl();
            this.dbTemplateCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.ceDbTemplate = new DevExpress.XtraEditors.CheckEdit();
            this.optionsGroup = new DevExpress.XtraEditors.GroupControl();
            this.ceProxyUpdate = new DevExpress.XtraEditors.CheckEdit();
            this.ceForLoad = new DevExpress.XtraEditors.CheckEdit();
            this.ceInMemory = new DevExpress.XtraEditors.CheckEdit();
            this.ceTemporary = new DevExpress.XtraEditors.CheckEdit();
            this.databaseEdit = new DevExpress.XtraEditors.TextEdit();
            this.toadLabel1 = new Quest.Toad.Controls.ToadLabel();
            this.doeDevice = new Quest.Toad.Doe.Base.DoePageControl();
            this.ceEmptyDevices = new DevExpress.XtraEditors.CheckEdit();
            this.panelDevice = new DevExpress.XtraEditors.PanelControl();
            this.lpgDevice = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.clbDevices = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.ceDefault = new DevExpress.XtraEditors.CheckEdit();
            this.doeOptions = new Quest.Toad.Doe.Base.DoePageControl();
            this.optionsPropertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.doeGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gDefaultLocation)).BeginInit();
            this.gDefaultLocation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teDefaultLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.durabilityGroup)).BeginInit();
            this.durabilityGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbDurability.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateGroup)).BeginInit();
            this.templateGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbTemplateCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDbTemplate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optionsGroup)).BeginInit();
            this.optionsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceProxyUpdate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceForLoad.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceInMemory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTemporary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseEdit.Properties)).BeginInit();
            this.doeDevice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceEmptyDevices.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelDevice)).BeginInit();
            this.panelDevice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbDevices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDefault.Properties)).BeginInit();
            this.doeOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doeGeneral
            // 
            this.doeGeneral.Controls.Add(this.gDefaultLocation);
            this.doeGeneral.Controls.Add(this.durabilityGroup);
            this.doeGeneral.Controls.Add(this.templateGroup);
            this.doeGeneral.Controls.Add(this.optionsGroup);
            this.doeGeneral.Controls.Add(this.databaseEdit);
            this.doeGeneral.Controls.Add(this.toadLabel1);
            this.doeGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
            this.doeGeneral.ImageIndex = 44;
            resources.ApplyResources(this.doeGeneral, "doeGeneral");
            this.doeGeneral.Name = "doeGeneral";
            this.doeGeneral.ShowLabel = false;
            this.doeGeneral.ShowPage = true;
            // 
            // gDefaultLocation
            // 
            resources.ApplyResources(this.gDefaultLocation, "gDefaultLocation");
            this.gDefaultLocation.Controls.Add(this.teDefaultLocation);
            this.helpTopicProvider.SetHelpFile(this.gDefaultLocation, "");
            this.helpTopicProvider.SetHelpTopic(this.gDefaultLocation, "");
            this.gDefaultLocation.Name = "gDefaultLocation";
            // 
            // teDefaultLocation
            // 
            resources.ApplyResources(this.teDefaultLocation, "teDefaultLocation");
            this.helpTopicProvider.SetHelpFile(this.teDefaultLocation, "");
            this.helpTopicProvider.SetHelpTopic(this.teDefaultLocation, "");
            this.teDefaultLocation.Name = "teDefaultLocation";
            // 
            // durabilityGroup
            // 
            resources.ApplyResources(this.durabilityGroup, "durabilityGroup");
            this.durabilityGroup.Controls.Add(this.cbDurability);
            this.helpTopicProvider.SetHelpFile(this.durabilityGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.durabilityGroup, "");
            this.durabilityGroup.Name = "durabilityGroup";
            // 
            // cbDurability
            // 
            resources.ApplyResources(this.cbDurability, "cbDurability");
            this.helpTopicProvider.SetHelpFile(this.cbDurability, "");
            this.helpTopicProvider.SetHelpTopic(this.cbDurability, "");
            this.cbDurability.Name = "cbDurability";
            this.cbDurability.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbDurability.Properties.Buttons"))))});
            this.cbDurability.Properties.Items.AddRange(new object[] {
            resources.GetString("cbDurability.Properties.Items"),
            resources.GetString("cbDurability.Properties.Items1"),
            resources.GetString("cbDurability.Properties.Items2")});
            this.cbDurability.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // templateGroup
            // 
            resources.ApplyResources(this.templateGroup, "templateGroup");
            this.templateGroup.Controls.Add(this.dbTemplateCombo);
            this.templateGroup.Controls.Add(this.ceDbTemplate);
            this.helpTopicProvider.SetHelpFile(this.templateGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.templateGroup, "");
            this.templateGroup.Name = "templateGroup";
            // 
            // dbTemplateCombo
            // 
            resources.ApplyResources(this.dbTemplateCombo, "dbTemplateCombo");
            this.helpTopicProvider.SetHelpFile(this.dbTemplateCombo, "");
            this.helpTopicProvider.SetHelpTopic(this.dbTemplateCombo, "");
            this.dbTemplateCombo.Name = "dbTemplateCombo";
            this.dbTemplateCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dbTemplateCombo.Properties.Buttons"))))});
            this.dbTemplateCombo.Trl = null;
            // 
            // ceDbTemplate
            // 
            this.helpTopicProvider.SetHelpFile(this.ceDbTemplate, "");
            this.helpTopicProvider.SetHelpTopic(this.ceDbTemplate, "");
            resources.ApplyResources(this.ceDbTemplate, "ceDbTemplate");
            this.ceDbTemplate.Name = "ceDbTemplate";
            this.ceDbTemplate.Properties.Caption = resources.GetString("ceDbTemplate.Properties.Caption");
            this.ceDbTemplate.CheckedChanged += new System.EventHandler(this.ceDbTemplate_CheckedChanged);
            // 
            // optionsGroup
            // 
            resources.ApplyResources(this.optionsGroup, "optionsGroup");
            this.optionsGroup.Controls.Add(this.ceProxyUpdate);
            this.optionsGroup.Controls.Add(this.ceForLoad);
            this.optionsGroup.Controls.Add(this.ceInMemory);
            this.optionsGroup.Controls.Add(this.ceTemporary);
            this.helpTopicProvider.SetHelpFile(this.optionsGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.optionsGroup, "");
            this.optionsGroup.Name = "optionsGroup";
            // 
            // ceProxyUpdate
            // 
            this.helpTopicProvider.SetHelpFile(this.ceProxyUpdate, "");
            this.helpTopicProvider.SetHelpTopic(this.ceProxyUpdate, "");
            resources.ApplyResources(this.ceProxyUpdate, "ceProxyUpdate");
            this.ceProxyUpdate.Name = "ceProxyUpdate";
            this.ceProxyUpdate.Properties.Caption = resources.GetString("ceProxyUpdate.Properties.Caption");
            this.ceProxyUpdate.CheckedChanged += new System.EventHandler(this.ceProxyUpdate_CheckedChanged);
            // 
            // ceForLoad
            // 
            this.helpTopicProvider.SetHelpFile(this.ceForLoad, "");
            this.helpTopicProvider.SetHelpTopic(this.ceForLoad, "");
            resources.ApplyResources(this.ceForLoad, "ceForLoad");
            this.ceForLoad.Name = "ceForLoad";
            this.ceForLoad.Properties.Caption = resources.GetString("ceForLoad.Properties.Caption");
            this.ceForLoad.CheckedChanged += new System.EventHandler(this.ceForLoad_CheckedChanged);
            // 
            // ceInMemory
            // 
            this.helpTopicProvider.SetHelpFile(this.ceInMemory, "");
            this.helpTopicProvider.SetHelpTopic(this.ceInMemory, "");
            resources.ApplyResources(this.ceInMemory, "ceInMemory");
            this.ceInMemory.Name = "ceInMemory";
            this.ceInMemory.Properties.Caption = resources.GetString("ceInMemory.Properties.Caption");
            this.ceInMemory.CheckedChanged += new System.EventHandler(this.ceInMemory_CheckedChanged);
            // 
            // ceTemporary
            // 
            this.helpTopicProvider.SetHelpFile(this.ceTemporary, "");
            this.helpTopicProvider.SetHelpTopic(this.ceTemporary, "");
            resources.ApplyResources(this.ceTemporary, "ceTemporary");
            this.ceTemporary.Name = "ceTemporary";
            this.ceTemporary.Properties.Caption = resources.GetString("ceTemporary.Properties.Caption");
            // 
            // databaseEdit
            // 
            resources.ApplyResources(this.databaseEdit, "databaseEdit");
            this.helpTopicProvider.SetHelpFile(this.databaseEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.databaseEdit, "");
            this.databaseEdit.Name = "databaseEdit";
            // 
            // toadLabel1
            // 
            resources.ApplyResources(this.toadLabel1, "toadLabel1");
            this.globalImageListManager.SetGlobalImages(this.toadLabel1, null);
            this.helpTopicProvider.SetHelpFile(this.toadLabel1, "");
            this.helpTopicProvider.SetHelpTopic(this.toadLabel1, "");
            this.toadLabel1.Name = "toadLabel1";
            // 
            // doeDevice
            // 
            this.doeDevice.Controls.Add(this.ceEmptyDevices);
            this.doeDevice.Controls.Add(this.panelDevice);
            this.doeDevice.Controls.Add(this.ceDefault);
            this.doeDevice.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doeDevice, "");
            this.helpTopicProvider.SetHelpTopic(this.doeDevice, "");
            this.doeDevice.ImageIndex = 44;
            resources.ApplyResources(this.doeDevice, "doeDevice");
            this.doeDevice.Name = "doeDevice";
            this.doeDevice.ShowLabel = false;
            this.doeDevice.ShowPage = true;
            // 
            // ceEmptyDevices
            // 
            resources.ApplyResources(this.ceEmptyDevices, "ceEmptyDevices");
            this.helpTopicProvider.SetHelpFile(this.ceEmptyDevices, "");
            this.helpTopicProvider.SetHelpTopic(this.ceEmptyDevices, "");
            this.ceEmptyDevices.Name = "ceEmptyDevices";
            this.ceEmptyDevices.Properties.Caption = resources.GetString("ceEmptyDevices.Properties.Caption");
            this.ceEmptyDevices.CheckedChanged += new System.EventHandler(this.ceEmptyDevices_CheckedChanged);
            // 
            // panelDevice
            // 
            resources.ApplyResources(this.panelDevice, "panelDevice");
            this.panelDevice.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelDevice.Controls.Add(this.lpgDevice);
            this.panelDevice.Controls.Add(this.clbDevices);
            this.helpTopicProvider.SetHelpFile(this.panelDevice, "");
            this.helpTopicProvider.SetHelpTopic(this.panelDevice, "");
            this.panelDevice.Name = "panelDevice";
            // 
            // lpgDevice
            // 
            resources.ApplyResources(this.lpgDevice, "lpgDevice");
            this.helpTopicProvider.SetHelpFile(this.lpgDevice, "");
            this.helpTopicProvider.SetHelpTopic(this.lpgDevice, "");
            this.lpgDevice.Name = "lpgDevice";
            this.lpgDevice.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.lpgDevice.ToolbarVisible = false;
            // 
            // clbDevices
            // 
            resources.ApplyResources(this.clbDevices, "clbDevices");
            this.helpTopicProvider.SetHelpFile(this.clbDevices, "");
            this.helpTopicProvider.SetHelpTopic(this.clbDevices, "");
            this.clbDevices.Name = "clbDevices";
            this.clbDevices.SelectedIndexChanged += new System.EventHandler(this.clbDevices_SelectedIndexChanged);
            // 
            // ceDefault
            // 
            resources.ApplyResources(this.ceDefault, "ceDefault");
            this.helpTopicProvider.SetHelpFile(this.ceDefault, "");
            this.helpTopicProvider.SetHelpTopic(this.ceDefault, "");
            this.ceDefault.Name = "ceDefault";
            this.ceDefault.Properties.Caption = resources.GetString("ceDefault.Properties.Caption");
            this.ceDefault.CheckedChanged += new System.EventHandler(this.cdDefault_CheckedChanged);
            // 
            // doeOptions
            // 
            this.doeOptions.Controls.Add(this.optionsPropertyGrid);
            this.doeOptions.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doeOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.doeOptions, "");
            this.doeOptions.ImageIndex = 44;
            resources.ApplyResources(this.doeOptions, "doeOptions");
            this.doeOptions.Name = "doeOptions";
            this.doeOptions.ShowLabel = false;
            this.doeOptions.ShowPage = true;
            // 
            // optionsPropertyGrid
            // 
            resources.ApplyResources(this.optionsPropertyGrid, "optionsPropertyGrid");
            this.helpTopicProvider.SetHelpFile(this.optionsPropertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.optionsPropertyGrid, "");
            this.optionsPropertyGrid.Name = "optionsPropertyGrid";
            this.optionsPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.optionsPropertyGrid.ToolbarVisible = false;
            // 
            // DatabaseEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doeDevice);
            this.Controls.Add(this.doeGeneral);
            this.Controls.Add(this.doeOptions);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "DatabaseEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeGeneral,
            this.doeDevice,
            this.doeOptions});
            this.RefreshClicked += new System.EventHandler(this.DatabaseEditForm_RefreshClicked);
            this.ActivePageChanged += new System.EventHandler(this.DatabaseEditForm_ActivePageChanged);
            this.ShowRefresh = false;
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doeOptions, 0);
            this.Controls.SetChildIndex(this.doeGeneral, 0);
            this.Controls.SetChildIndex(this.doeDevice, 0);
            this.doeGeneral.ResumeLayout(false);
            this.doeGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gDefaultLocation)).EndInit();
            this.gDefaultLocation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.teDefaultLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.durabilityGroup)).EndInit();
            this.durabilityGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbDurability.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateGroup)).EndInit();
            this.templateGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dbTemplateCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDbTemplate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optionsGroup)).EndInit();
            this.optionsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceProxyUpdate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceForLoad.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceInMemory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTemporary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseEdit.Properties)).EndInit();
            this.doeDevice.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceEmptyDevices.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelDevice)).EndInit();
            this.panelDevice.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbDevices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDefault.Properties)).EndInit();
            this.doeOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Devices are disabled while the default option is checked, since GetScript ignores
        /// checked devices then.
        /// </summary>
        private void cdDefault_CheckedChanged(object sender, System.EventArgs e)
		{
			panelDevice.Enabled = !ceDefault.Checked;
		}

	    private void clbDevices_SelectedIndexChanged(object sender, EventArgs e)
		{
			lpgDevice.SelectedObject = clbDevices.SelectedItem;
		}

	    private void ceDbTemplate_CheckedChanged(object sender, EventArgs e)
		{
			dbTemplateCombo.Enabled = ceDbTemplate.Checked;
			// For-load and proxy-update stay enabled unless a template is both checked and usable,
			// which needs templateGroup enabled (in-memory mode).
			ceForLoad.Enabled = ceProxyUpdate.Enabled = !ceDbTemplate.Checked || !templateGroup.Enabled;
		}

	    /// <summary>
	    /// In-memory mode forces durability index 1 and locks it, enables templates, and disallows
	    /// the default device; turning it off restores index 0. Devices are repopulated because the
	    /// list filter depends on this checkbox.
	    /// </summary>
	    private void ceInMemory_CheckedChanged(object sender, EventArgs e)
		{
			if (ceInMemory.Checked)
			{
				cbDurability.SelectedIndex = 1;
				durabilityGroup.Enabled = false;
				templateGroup.Enabled = true;
			}
			else
			{
				cbDurability.SelectedIndex = 0;
				durabilityGroup.Enabled = true;
				templateGroup.Enabled = false;
			}
			ceForLoad.Enabled = ceProxyUpdate.Enabled = !ceDbTemplate.Checked || !templateGroup.Enabled;

			if (ceInMemory.Checked)
			{
				ceDefault.Checked = false;
				ceDefault.Enabled = false;
			}
			else
			{
				ceDefault.Enabled = true;
			}

			PopulateDevices(false);
		}

	    private void ceForLoad_CheckedChanged(object sender, EventArgs e)
	    {
		    // For-load and proxy update are mutually exclusive; checking for-load clears proxy
		    // update.
		    if (ceForLoad.Checked)
		    {
			    ceProxyUpdate.Checked = false;
		    }
	    }

	    private void ceProxyUpdate_CheckedChanged(object sender, EventArgs e)
	    {
		    // Proxy update enables the default location, disables durability and clears for-load,
		    // temporary and in-memory; clearing in-memory also runs ceInMemory_CheckedChanged.
		    gDefaultLocation.Enabled = ceProxyUpdate.Checked;
		    durabilityGroup.Enabled = !ceProxyUpdate.Checked;
		    if (ceProxyUpdate.Checked)
		    {
			    ceForLoad.Checked = ceTemporary.Checked = ceInMemory.Checked = false;
		    }
	    }

	    private void ceEmptyDevices_CheckedChanged(object sender, EventArgs e)
		{
			PopulateDevices(false);
		}

	    private void DatabaseEditForm_ActivePageChanged(object sender, EventArgs e)
		{
			// Refresh is offered only on the device page, where it calls PopulateDevices(true) to
			// re-query devices.
			ShowRefresh = ActivePage == doeDevice;
		}

	    private void DatabaseEditForm_RefreshClicked(object sender, EventArgs e)
		{
			PopulateDevices(true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are disposed only on explicit disposal, before the base form
			// cleans up.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
