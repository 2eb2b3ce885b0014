/*
 * Adapts the shared Connection base to three Sybase-family back ends. The Provider subtype decides
 * which client classes are used: SybaseProvider gets the ASE classes, while IQProvider and
 * SQLAnywhereProvider get the SA classes. CreateConnection numbers each driver connection in
 * _connectionID and wires it to handlers that turn server messages into output-window lines.
 * CreateTableColumn and CreateTable tag result columns with native type metadata;
 * GetRepositoryItem reads it to pick grid editors, whose parse handlers produce the value types
 * that AssignParameterValueExt binds back into parameters. ASE transactions are driven through
 * chained mode and @@TRANCOUNT checks, with _implicitTransactions remembering per connection the
 * auto-commit state last pushed to the server. The class also builds ODBC strings, batches INSERT
 * text for imports and derives procedure and function parameters.
 */
namespace Quest.Toad.SAP
{
    #region Using Directives

    using System;
    using Quest.Toad.Util;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlTypes;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.ExceptionServices;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using DevExpress.Data;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.DXErrorProvider;
    using DevExpress.XtraEditors.Repository;
    using FastData;
    using Quest.FastData.RowRead;
    using iAnywhere.Data.SQLAnywhere;
    using ImportExport;
    using Map;
    using Microsoft.Win32;
    using Notification;
    using Processing;
    using Quest.Toad.ConnectionManager;
    using Quest.Toad.Db;
    using Quest.Toad.Editor;
    using Quest.Toad.Gui;
    using Quest.Toad.Gui.Confirmations;
    using Quest.Toad.Gui.Dialogs;
    using Quest.Toad.ScriptResults;
    using Quest.Toad.SupportBundle;
    using Quest.Toad.Trl;
    using Quest.Toad.VersionControl;
    using Db;
    using Grid;
    using Exceptions;
    using Quest.Toad.DatabaseMap.ViewModel;
    using Util;
    using Parser;
    using Settings;
    using SAP.DatabaseMap;
    using SAP.Editors;
    using SAP.ExplainPlan;
    using SAP.ReadRow;
    using SAP.Trl;
    using SAP.Types;
    using SAP.Trl.ASE.Datatype;
    using Sybase.Data.AseClient;
    using Utility;

    #endregion Using Directives

    /// <summary>
    /// Sealed, so behaviour is customised only through these overrides; the Provider passed to the
    /// constructor decides which client library each provider-dependent method uses, and nearly
    /// every override branches on it.
    /// </summary>
    public sealed class SybaseConnection : Quest.Toad.Db.Connection
    {
        #region Fields

        /// <summary>
        /// Holds composite keys of numbered server messages already reported, and because it is
        /// static the history is shared by every SybaseConnection instance; conn_InfoMessage both
        /// reads and clears it.
        /// </summary>
        private static readonly List<string> _errorList = new List<string>();

        /// <summary>
        /// Keeps the state of the last explain run, so SaveExplainPlan and the ExplainPlan
        /// properties read back the SQL and XML produced by the most recent GenerateExplainPlan
        /// call on this instance.
        /// </summary>
        private readonly SybaseExplain _explain = new SybaseExplain();

        /// <summary>
        /// Maps each ASE connection to the auto-commit value last applied on the server by
        /// SetupImplicitTransaction; CommitTransaction and RollbackTransaction consult it to decide
        /// whether a real COMMIT or ROLLBACK is needed, and every access locks the dictionary
        /// itself.
        /// </summary>
        private readonly Dictionary<IDbConnection, bool> _implicitTransactions = new Dictionary<IDbConnection, bool>();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The row reader factory is chosen in the base-constructor call, so an unrecognised
        /// provider type throws from GetRowReaderFactory before the body runs and no instance is
        /// produced.
        /// </summary>
        public SybaseConnection(Provider connectionProvider, ConnectMediator mediator) :
                                    base(connectionProvider, mediator, GetRowReaderFactory(connectionProvider)) 
        {
            // Only a SybaseConnectMediator is adjusted; for any other mediator class the
            // constructor leaves the options untouched.
            SybaseConnectMediator connectParams = mediator as SybaseConnectMediator;
            if (connectParams != null)
            {
                // Server is overwritten with the mediator's HostName, so the ODBC builders and
                // GetPublishingName, which read Server or HostName, see the same host the
                // connection options hold.
                connectParams.Server = mediator.HostName;
            }
        }

        /// <summary>
        /// Matches provider.Type exactly and case-sensitively against "ASE", "SQLAnywhere" and
        /// "IQ", returning the shared factory instance for each; any other spelling, including a
        /// different casing, ends in the exception below.
        /// </summary>
        private static IRowReaderFactory GetRowReaderFactory(Provider provider)
        {
            switch (provider.Type)
            {
                case "ASE":
                    return AseRowReaderFactory.Value;
                case "SQLAnywhere":
                    return SQLAnywhereRowReaderFactory.Value;
                case "IQ":
                    return IQRowReaderFactory.Value;
            }
            throw new ArgumentOutOfRangeException("Unknown provider type", "provider");
        }

        #endregion Constructors

        /// <summary>
        /// TotalCost reports SAPTotalCost, which nothing in this class assigns, so the value is
        /// whatever an outside caller last stored there (zero by default).
        /// </summary>
        public override double TotalCost
        {
            get { return SAPTotalCost; }
        }

        /// <summary>
        /// Turns each AseError of an info-message batch into an output line of the form line:number
        /// - text. Null errors and the filtered sp_estspace warning are skipped, exact repeats
        /// inside the batch are dropped, and numbered messages are also filtered against the static
        /// _errorList across batches. Messages numbered 0 can additionally become a one-row grid
        /// result when ShowPrintStatement is on.
        /// </summary>
        private void conn_InfoMessage(object sender, AseInfoMessageEventArgs e)
        {
            // The category records the sending connection so output can be grouped per physical
            // connection; sender is cast with as, so a sender that is not an IDbConnection
            // contributes null.
            OutputEventArgs.OutputCategory outputCategory = new OutputEventArgs.OutputCategory(Global.GetString("Sybase Messages"), this, sender as IDbConnection);
            List<string> outputMessages = new List<string>();
            for (int i = 0; i < e.Errors.Count; i++)
            {
                var error = e.Errors[i];
                if (InfoMessageShouldBeIgnore(error))
                {
                    continue;
                }

                string outputMsg = string.Format("{0}:{1} - {2}", error.LineNum, error.MessageNumber, error.Message);

                // outputMessages is local to this call, so only identical lines within the same
                // batch collapse; a repeat arriving in a later batch is printed again unless the
                // _errorList filter below removes it.
                if (outputMessages.Contains(outputMsg))
                {
                    continue;
                }
                outputMessages.Add(outputMsg);

                Image image;
                // Messages numbered 0, which the print-output branch below looks for, bypass the
                // cross-batch filter entirely, so they are never dropped by _errorList.
                if (error.MessageNumber != 0)
                {
                    // _errorList is static and shared by all connections. It is cleared when an
                    // error batch no larger than the list arrives, so such a batch starts a fresh
                    // duplicate history instead of growing the list without limit.
                    if (e.Errors.Count <= _errorList.Count)
                    {
                        _errorList.Clear();
                    }

                    var errorMessageKey = ((i + error.LineNum + error.MessageNumber).ToString()) + error.SqlState + error.Severity + error.Message;
                    // A key already recorded, from this batch or an earlier one still in the list,
                    // silences the message, so repeated runs raising the same numbered message
                    // show it once until the list is cleared.
                    if (_errorList.Contains(errorMessageKey))
                    {
                        continue;
                    }

                    if (!_errorList.Contains(errorMessageKey))
                    {
                        _errorList.Add(errorMessageKey);
                    }
                }

                // IsError wins over IsWarning; a message that is neither gets the info icon.
                if (error.IsError)
                {
                    image = ErrorImage;
                }
                else
                {
                    image = error.IsWarning ? WarningImage : InfoImage;
                }
                // The text line is sent before the print-grid attempt, so a failure in the grid
                // code below cannot lose the output line.
                NotificationManager.SendOutput(this, image, outputCategory, outputMsg);
                // Any exception while building or showing the print grid is swallowed and the loop
                // moves on to the next message.
                try
                {
                    // Only messages numbered 0 are treated as print output; numbered server
                    // messages never produce a grid.
                    if (SybaseSettings.Instance.ShowPrintStatement && error.MessageNumber == 0)
                    {
                        // The grid is a single string column named "print output" holding the
                        // message text as one accepted row.
                        FastTable results = new FastTable();
                        results.Columns.Add("print output").DataType = typeof(string);
                        results.AddRowAccepted(new object[] { error.Message });

                        // DateTime.MinValue and a zero duration are passed because a message has
                        // no execution timing of its own; the message's line number is carried
                        // into the result.
                        CommandResult res = new CommandResult(this, null, results, DateTime.MinValue, default(TimeSpan), null, null, error.LineNum, string.Empty)
                        {
                            Command = "Print statement",
                            ScriptGuid = Guid.NewGuid(),
                        };
                        // Reusing the active editor's current ScriptGuid attaches the print grid
                        // to that script run's results; when no editor or result is available, the
                        // fresh Guid assigned above keeps the grid separate.
                        var editorForm = Global.MainForm.ActiveDocument as EditorForm;
                        if (editorForm?.ScriptResultControl.CommandResult != null)
                        {
                            res.ScriptGuid = editorForm.ScriptResultControl.CommandResult.ScriptGuid;
                        }
                        ScriptEngineEventArgs er = new ScriptEngineEventArgs(res);
                        // The callback and its arguments are handed to Global.Invoke with this
                        // connection as sender, rather than calling ShowCommandResultCallback
                        // directly from the driver's event.
                        Global.Invoke(new ScriptEngineEventHandler(ScriptResultsControl.ShowCommandResultCallback), new object[] { this, er });
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns true, meaning skip, for a null error and for server warnings whose message
        /// contains "no indexes" and whose procedure name contains "sp_estspace", both compared
        /// case-insensitively; every other message is shown.
        /// </summary>
        private bool InfoMessageShouldBeIgnore(AseError error)
        {
            if (error == null)
            {
                return true;
            }

            // IsFromServer and IsWarning are tested first, so the two string searches run only for
            // server warnings.
            if (error.IsFromServer && error.IsWarning
                && error.Message.IndexOf("no indexes", StringComparison.InvariantCultureIgnoreCase) >= 0
                && error.ProcName.IndexOf("sp_estspace", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles IQ and SQL Anywhere driver messages, which carry one Message rather than a list
        /// of line-numbered errors. Output is written only when Errors is null and the text is
        /// non-empty; errors and warnings are also shown in a modal message box first.
        /// </summary>
        private void conn_SAInfoMessage(object sender, SAInfoMessageEventArgs e)
        {
            // Takes the first SAConnection registered in _connectionID, whichever that is;
            // CreateConnection registers every SA connection it makes, and First throws if none
            // has been registered yet.
            var connectionToMe = _connectionID.First(para => para.Key is SAConnection);
            // Errors and warnings are shown only when the sender's connection string equals that
            // of the first registered SA connection; informational messages pass whatever their
            // sender.
            if (e.MessageType == SAMessageType.Error || e.MessageType == SAMessageType.Warning)
            {
                if ((sender as SAConnection)?.ConnectionString != connectionToMe.Key.ConnectionString)
                {
                    return;
                }
            }

            OutputEventArgs.OutputCategory outputCategory = new OutputEventArgs.OutputCategory(Global.GetString("Sybase Messages"), this, sender as IDbConnection);
            // When the driver supplies an Errors collection nothing is written, whatever the
            // message type.
            if (e.Errors == null && !string.IsNullOrEmpty(e.Message))
            {
                // Only Warning gets its own icon; errors and informational messages both use the
                // info icon.
                Image image = e.MessageType == SAMessageType.Warning ? WarningImage : InfoImage;
                if (e.MessageType == SAMessageType.Error || e.MessageType == SAMessageType.Warning)
                {
                    // MessageBox.Show blocks the raising thread until the user dismisses it, and
                    // it runs before the output line is sent.
                    MessageBox.Show(e.Message);
                }

                NotificationManager.SendOutput(this, image, outputCategory, e.Message);
            }
        }

        /// <summary>
        /// Driver trace callback for method entry; it returns immediately unless the
        /// OutputShowConnection setting is on, so with tracing off the cost is the setting check
        /// alone.
        /// </summary>
        private void conn_TraceEnter(AseConnection connection, object source, string method, object[] parameters)
        {
            if (!Global.Settings.OutputShowConnection) return;
            OutputEventArgs.OutputCategory outputCategory = new OutputEventArgs.OutputCategory("Sybase Trace", this, connection);
            // source is replaced by its string form so a null source prints as "{null}" instead of
            // an empty field.
            source = source == null ? "{null}" : source.ToString();
            NotificationManager.SendOutput(this, InfoImage, outputCategory, string.Format("Trace Enter - [Source:{0}] [Method:{1}] [Parameters:{2}]", source, method, parameters));
        }

        /// <summary>
        /// Counterpart of conn_TraceEnter for method exit, printing the driver's return value in
        /// place of the parameter list and gated by the same setting.
        /// </summary>
        private void conn_TraceExit(AseConnection connection, object source, string method, object returnValue)
        {
            if (!Global.Settings.OutputShowConnection) return;
            OutputEventArgs.OutputCategory outputCategory = new OutputEventArgs.OutputCategory("Sybase Trace", this, connection);
            source = source == null ? "{null}" : source.ToString();
            NotificationManager.SendOutput(this, InfoImage, outputCategory, string.Format("Trace Exit - [Source:{0}] [Method:{1}] [ReturnValue:{2}]", source, method, returnValue));
        }

        /// <summary>
        /// Chooses an editor for a parameter-entry row. Multi-value rows and every parameter whose
        /// DbType is not DateTime get the base editor straight away; DateTime parameters first ask
        /// GetRepositoryItemForSybaseType and fall back to the base editor when it returns null.
        /// </summary>
        public override RepositoryItem GetRepositoryItem(DataRow row, IDataParameter parameter, PersistentRepository repository)
        {
            RepositoryItem result = null;

            // result is still null at this point, so this branch returns the base editor.
            if (IsMultiParam(row) || !parameter.DbType.Equals(System.Data.DbType.DateTime))
            {
                return result ?? base.GetRepositoryItem(row, parameter, repository);
            }

            // The helper is given a type code and a column size but no database type name, so it
            // decides from those two values alone; any null it returns falls through to the base
            // call at the end.
            if (parameter.DbType.Equals(System.Data.DbType.DateTime))
            {
                result = GetRepositoryItemForSybaseType("93", 23);
            }
            else if (parameter.DbType.Equals(System.Data.DbType.Time))
            {
                result = GetRepositoryItemForSybaseType("92", 12);
            }
            else if (parameter.DbType.Equals(System.Data.DbType.Date))
            {
                result = GetRepositoryItemForSybaseType("91", 10);
            }

            return result ?? base.GetRepositoryItem(row, parameter, repository);
        }

        /// <summary>
        /// Icons for output messages, loaded once per process from the shared image list; the
        /// message handlers pick among them by severity.
        /// </summary>
        private static readonly Image ErrorImage = Global.GetImageListImage(330);
        private static readonly Image WarningImage = Global.GetImageListImage(199);
        private static readonly Image InfoImage = Global.GetImageListImage(331);
        /// <summary>
        /// Key under which CreateTableColumn stores a numeric column's scale, and also the column
        /// name read from ASE parameter rows in the Obtain methods.
        /// </summary>
        private const string SCALE = "Scale";

        /// <summary>
        /// Picks a grid editor from the metadata CreateTableColumn wrote into the column's
        /// ExtendedProperties. A column without a SybaseType entry returns null so the caller uses
        /// its own default; columns the helper does not handle get the base editor.
        /// </summary>
        public override RepositoryItem GetRepositoryItem(FastColumn type, PersistentRepository repository)
        {
            if (!type.ExtendedProperties.Contains("SybaseType"))
            {
                return null;
            }
            string stype = type.ExtendedProperties["SybaseType"].ToString();
            // DatabaseType and ColumnSize are read without a presence check, so any column
            // carrying SybaseType is expected to carry both entries too.
            string dbType = type.ExtendedProperties["DatabaseType"].ToString();
            int columnSize;
            // A ColumnSize that does not parse leaves columnSize at 0, which only matters for the
            // size-15 time test in the helper.
            int.TryParse(type.ExtendedProperties["ColumnSize"].ToString(), out columnSize);
            string numberScale = string.Empty;
            // A Scale entry exists only on ASE NUMERIC and DECIMAL columns; other columns pass an
            // empty scale, which turns the default mask into plain "f".
            if (type.ExtendedProperties.ContainsKey(SCALE))
            {
                numberScale = type.ExtendedProperties[SCALE].ToString();
            }
            RepositoryItem result = GetRepositoryItemForSybaseType(stype, columnSize, dbType, numberScale);
            if (result != null)
            {
                return result;
            }
            RepositoryItem item = base.GetRepositoryItem(type, repository);
            // A base blob editor on a column whose code is "-3" is disabled, making those values
            // read-only in the grid; the tag text being compared includes its leading space.
            if (item is RepositoryItemPopupContainerEdit && item.Tag.Equals(" BlobEditor") && stype.Equals("-3"))
            {
                item.Enabled = false;
            }
            return item;
        }

        /// <summary>
        /// Caps the INSERT text of one import batch: once the builder passes 491520 characters
        /// after a row is appended, the batch is sent even with fewer than 1000 rows queued, so a
        /// batch can exceed the cap by up to one row's text.
        /// </summary>
        private const int MAX_BATCH_LEN = 491520;

        /// <summary>
        /// Maps a numeric type code, column size, database type name and scale to a DevExpress
        /// repository item, or null when no branch applies. Branches are tried in order and the
        /// first match wins: ASE numeric codes, code 93 as full date-time, code 93 with size 15 as
        /// a time of day, date codes, then time codes.
        /// </summary>
        private RepositoryItem GetRepositoryItemForSybaseType(string type, int columnSize, string databaseType = null, string scale = "")
        {
            // An empty code returns null at once; a non-numeric code parses to 0, which matches no
            // branch below and also yields null.
            if (string.IsNullOrEmpty(type))
            {
                return null;
            }
            int sType;
            int.TryParse(type, out sType);
            // Number editors are offered only for ASE; for IQ and SQL Anywhere these numeric codes
            // fall through to the date and time tests, none of which match them, so null comes
            // back.
            if (Provider is SybaseProvider)
            {
                // Among these codes, columns typed money or smallmoney get the ASE money editor
                // and return early; the rest get a calculator editor configured below.
                if (sType == 2 || sType == 3 || sType == 20 || sType == 8)
                {
                    if (databaseType == "money" || databaseType == "smallmoney")
                    {
                        RepositoryItem calcMoneyEdit = new RepositoryItemAseMoneyEdit();
                        return calcMoneyEdit;
                    }

                    RepositoryItemCalcEdit calcEdit = new RepositoryItemCalcEdit { Tag = " NumberEditor"};
                    // The grid's number settings are applied first and the edit mask is then
                    // overwritten; with no global NumberFormat, scale "2" produces mask "f2".
                    GridSettings.Instance.SetNumberRepository(calcEdit);
                    SetEditMaskForSapNumber(calcEdit.Mask, scale);
                    // Mask_AfterChange restores the fixed-point mask if the EditMask is later
                    // emptied while no global number format is set, and the display-text handler
                    // formats ASEToadDecimal values.
                    calcEdit.Mask.AfterChange += Mask_AfterChange;
                    calcEdit.CustomDisplayText += calcEdit_CustomDisplayText;
                    // Code 8 values keep whatever type the editor parses; the other numeric codes
                    // go through calcEdit_ParseEditValue, which wraps decimals in ASEToadDecimal
                    // for binding.
                    if (sType != 8)
                        calcEdit.ParseEditValue += calcEdit_ParseEditValue;
                    return calcEdit;
                }
            }
            // Code 93 with any size other than 15 and a known database type other than bigtime
            // gets a full date-time editor; databaseType must be non-null, so a caller passing no
            // type name skips this branch.
            if (sType == 93 && columnSize != 15 && databaseType != null && databaseType != "bigtime")
            {
                RepositoryItemDateEdit dateEdit = new RepositoryItemDateEdit();
                GridSettings.Instance.SetDateTimeRepository(dateEdit);
                dateEdit.Mask.UseMaskAsDisplayFormat = true;
                dateEdit.VistaDisplayMode = DefaultBoolean.True;
                dateEdit.VistaEditTime = DefaultBoolean.True;
                return dateEdit;
            }
            // Code 93 with size 15 is shown as a time of day, whatever the database type name.
            if (sType == 93 && columnSize == 15)
            {
                RepositoryItemTimeEdit timeEdit = new RepositoryItemTimeEdit();
                // The grid's general time format is narrowed to a time-only pattern: "f" and "g"
                // become short time "t", "F" and "G" long time "T", compared case-sensitively
                // here, unlike the date branch below.
                string format = GridSettings.Instance.TimeFormat;
                if (!string.IsNullOrEmpty(format))
                {
                    if (format.Equals("f") || format.Equals("g"))
                    {
                        format = "t";
                    }
                    if (format.Equals("F") || format.Equals("G"))
                    {
                        format = "T";
                    }
                }
                timeEdit.DisplayFormat.FormatType = FormatType.DateTime;
                timeEdit.DisplayFormat.FormatString = format;
                timeEdit.EditFormat.FormatString = format;
                return timeEdit;
            }
            // Code 91 is treated as a date for every provider, while code 5 is a date only for IQ
            // and SQL Anywhere.
            if (sType == 91 || (sType == 5 && (Provider is IQProvider || Provider is SQLAnywhereProvider)))
            {
                RepositoryItemDateEdit dateEdit = new RepositoryItemDateEdit();
                // Full and general date-time formats are cut to date-only ones,
                // case-insensitively: "f" or "F" becomes long date "D", "g" or "G" becomes short
                // date "d"; any other format is kept as is.
                string format = GridSettings.Instance.DateFormat;
                if (!string.IsNullOrEmpty(format))
                {
                    if (format.Equals("f", StringComparison.InvariantCultureIgnoreCase))
                    {
                        format = "D";
                    }
                    if (format.Equals("g", StringComparison.InvariantCultureIgnoreCase))
                    {
                        format = "d";
                    }
                }
                dateEdit.DisplayFormat.FormatType = FormatType.DateTime;
                dateEdit.DisplayFormat.FormatString = format;
                dateEdit.EditFormat.FormatString = format;
                // The parse handler swaps picked DateTime values for SybaseDate, which both
                // parameter binders send as Date-typed text.
                dateEdit.ParseEditValue += dateEdit_ParseEditValue;
                return dateEdit;
            }
            // Time editors cover code 92 for every provider, code 93 named bigtime, and code 28
            // only for IQ and SQL Anywhere.
            if (sType == 92 || (sType == 93 && databaseType != null && databaseType == "bigtime") || (sType == 28 && (Provider is IQProvider || Provider is SQLAnywhereProvider)))
            {
                RepositoryItemTimeEdit timeEdit = new RepositoryItemTimeEdit();
                string format = GridSettings.Instance.TimeFormat;
                if (!string.IsNullOrEmpty(format))
                {
                    if (format.Equals("f") || format.Equals("g"))
                    {
                        format = "t";
                    }
                    if (format.Equals("F") || format.Equals("G"))
                    {
                        format = "T";
                    }
                }
                timeEdit.Mask.UseMaskAsDisplayFormat = true;
                timeEdit.DisplayFormat.FormatType = FormatType.DateTime;
                timeEdit.DisplayFormat.FormatString = format;
                timeEdit.EditFormat.FormatString = format;

                // ri2Time_ParseEditValue converts the edited DateTime to a TimeSpan, the type
                // CreateTableColumn gives time columns.
                timeEdit.ParseEditValue += ri2Time_ParseEditValue;
                // Code 92 edits with millisecond digits and bigtime with microsecond digits; code
                // 28 gets no explicit edit mask and keeps the editor's default.
                if (sType == 92)
                {
                    timeEdit.EditMask = "HH:mm:ss.fff";
                }
                else if (sType == 93)
                {
                    //bigtime
                    timeEdit.EditMask = "HH:mm:ss.ffffff";
                }
                return timeEdit;
            }
            return null;
        }

        /// <summary>
        /// Reapplies the default fixed-point mask, with no scale, when a mask has been emptied and
        /// no global NumberFormat exists; with a global format an empty mask is left alone. If
        /// setting the mask raises AfterChange again, the now non-empty EditMask ends the chain.
        /// </summary>
        private void Mask_AfterChange(object sender, EventArgs e)
        {
            var mask = sender as DevExpress.XtraEditors.Mask.MaskProperties;
            if (mask != null && (string.IsNullOrEmpty(mask.EditMask) && string.IsNullOrEmpty(GridSettings.Instance.NumberFormat)))
            {
                SetEditMaskForSapNumber(mask, string.Empty);
            }
        }

        /// <summary>
        /// A global NumberFormat always wins; otherwise the .NET fixed-point specifier "f" is
        /// suffixed with the scale, so scale "4" gives "f4" with four decimals and an empty scale
        /// gives "f" with the culture's default decimals.
        /// </summary>
        private void SetEditMaskForSapNumber(DevExpress.XtraEditors.Mask.MaskProperties mask, string numberScale)
        {

            mask.EditMask = string.IsNullOrEmpty(GridSettings.Instance.NumberFormat) ? "f" + numberScale : GridSettings.Instance.NumberFormat;
        }

        /// <summary>
        /// Returns at once if another handler already handled the value. A decimal is rewritten
        /// through its text into an AseDecimal wrapped in ASEToadDecimal and marked handled; any
        /// other value type is left unchanged.
        /// </summary>
        private void calcEdit_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            if (e.Handled)
            {
                return;
            }

            if (e.Value is decimal)
            {
                try
                {
                    // decimal.ToString uses the current culture, so a comma decimal mark is turned
                    // into a dot before AseDecimal.Parse; for example 12,5 in a comma culture
                    // becomes "12.5". That ToString emits no group separators, so only the decimal
                    // mark is affected.
                    var tmpStr = e.Value.ToString().Replace(",", ".");
                    e.Value = new ASEToadDecimal(AseDecimal.Parse(tmpStr));
                    e.Handled = true;
                }
                catch (Exception)
                {
                    // On a parse failure the value becomes a bare AseDecimal.Zero, not wrapped in
                    // ASEToadDecimal, and Handled stays false.
                    e.Value = AseDecimal.Zero;
                }
            }
        }

        /// <summary>
        /// ASEToadDecimal values are displayed through the grid's number settings after converting
        /// their text to decimal; other values go to NumberToDisplay directly, with DBNull shown as
        /// "{null}".
        /// </summary>
        private void calcEdit_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            if (e.Value is ASEToadDecimal)
            {
                var tmpEdm = (ASEToadDecimal) e.Value;
                try
                {
                    // The wrapper's text is parsed with the invariant culture because it always
                    // uses a dot, whatever the user's locale.
                    decimal numV = Convert.ToDecimal(tmpEdm.ToString(), CultureInfo.InvariantCulture);
                    e.DisplayText = GridSettings.Instance.NumberToDisplay(numV);
                }
                catch (Exception)
                {
                    // When the text does not fit a System.Decimal, for instance because it is
                    // beyond its range, the raw text is shown with its dot replaced by the grid
                    // culture's decimal separator.
                    e.DisplayText = tmpEdm.ToString().Replace(".", GridSettings.Instance.NumberCulture.NumberFormat.NumberDecimalSeparator);
                }
            }
            else
            {
                // Values that are not ASEToadDecimal, such as code 8 values, are formatted
                // straight from their own type.
                e.DisplayText = e.Value == DBNull.Value ? "{null}" : GridSettings.Instance.NumberToDisplay(e.Value);
            }
        }

        /// <summary>
        /// Wraps a picked DateTime in SybaseDate and marks it handled, so date columns keep a
        /// date-only type; other values and already-handled events pass through unchanged.
        /// </summary>
        private void dateEdit_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            if (e.Handled)
            {
                return;
            }

            if (e.Value is DateTime)
            {
                e.Value = new SybaseDate((DateTime) e.Value);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Unlike the other parse handlers this one does not check Handled, so it overrides earlier
        /// handlers for DateTime values; other value types pass through.
        /// </summary>
        private void ri2Time_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            if (e.Value is DateTime)
            {
                // Only hours, minutes and seconds are kept, so 13:05:07.250 becomes the TimeSpan
                // 13:05:07 and fractions of a second are dropped.
                var hour = ((DateTime)e.Value).Hour;
                var minute = ((DateTime)e.Value).Minute;
                var second = ((DateTime)e.Value).Second;
                var time = new TimeSpan(hour, minute, second);
                e.Value = time;
                e.Handled = true;
            }
        }

        /// <summary>
        /// After the base builds the table, ASE columns whose metadata matches a narrow pattern are
        /// relabelled bigdatetime or bigtime so editors and binders treat them accordingly. Both
        /// filters are lazy LINQ queries evaluated when their foreach runs, so the second is
        /// evaluated after the first loop has already rewritten DatabaseType values.
        /// </summary>
        public override FastTable CreateTable(IDataReader reader, FastReadOptions options)
        {
            FastTable dt = base.CreateTable(reader, options);
            if (Provider is SybaseProvider)
            {
                // Picks columns tagged DatabaseType "bigtimename"; the loop also requires
                // NativeDataType "bigtimename" in any case, code "93" and size "8" before renaming
                // both entries to the bigdatetime forms.
                var bigDateTimeC = dt.Columns.Where(w => w.ExtendedProperties.ContainsKey("DatabaseType") && w.ExtendedProperties["DatabaseType"].ToString() == "bigtimename");
                // Picks columns whose DatabaseType is empty; those with an empty NativeDataType,
                // code "93" and size "8" become bigtime, which GetRepositoryItemForSybaseType then
                // gives the microsecond time editor.
                var nativeBigDateTimeC = dt.Columns.Where(w => w.ExtendedProperties.ContainsKey("DatabaseType") && w.ExtendedProperties["DatabaseType"].ToString() == "");

                foreach (var fastColumn in bigDateTimeC)
                {
                    if (fastColumn.ExtendedProperties.ContainsKey("NativeDataType") && fastColumn.ExtendedProperties.ContainsKey("SybaseType")
                        && fastColumn.ExtendedProperties.ContainsKey("ColumnSize") &&
                        fastColumn.ExtendedProperties["NativeDataType"].ToString().ToLower() == "bigtimename" &&
                        fastColumn.ExtendedProperties["SybaseType"].ToString() == "93" &&
                        fastColumn.ExtendedProperties["ColumnSize"].ToString() == "8")
                    {
                        fastColumn.ExtendedProperties["NativeDataType"] = "BIGDATETIME";
                        fastColumn.ExtendedProperties["DatabaseType"] = "bigdatetime";
                    }
                }

                foreach (var fastColumn in nativeBigDateTimeC)
                {
                    if (fastColumn.ExtendedProperties.ContainsKey("NativeDataType") && fastColumn.ExtendedProperties.ContainsKey("SybaseType")
                        && fastColumn.ExtendedProperties.ContainsKey("ColumnSize") &&
                        fastColumn.ExtendedProperties["NativeDataType"].ToString().ToLower() == "" &&
                        fastColumn.ExtendedProperties["SybaseType"].ToString() == "93" &&
                        fastColumn.ExtendedProperties["ColumnSize"].ToString() == "8")
                    {
                        fastColumn.ExtendedProperties["NativeDataType"] = "BIGTIME";
                        fastColumn.ExtendedProperties["DatabaseType"] = "bigtime";
                    }
                }
            }

            return dt;
        }

        /// <summary>
        /// Adds NativeDataType, SybaseType (schema-row field 14) and ColumnSize (field 2) to each
        /// column, then overrides the .NET DataType per provider so values load as TimeSpan,
        /// SybaseDate, DateTime or ASEToadDecimal. The rules run in sequence and later ones
        /// overwrite earlier ones, so their order decides the result.
        /// </summary>
        protected override FastColumn CreateTableColumn(IDataReader reader, DataRow schemaRow, int columnIndex, FastReadOptions options)
        {
            // The driver's type name is read before the base call and upper-cased, so every
            // comparison below uses uppercase literals and an empty name stays empty.
            string nativeDataTypeName = reader.GetDataTypeName(columnIndex).ToUpper();
            FastColumn tableColumn = base.CreateTableColumn(reader, schemaRow, columnIndex, options);

            tableColumn.ExtendedProperties["NativeDataType"] = nativeDataTypeName;
            tableColumn.ExtendedProperties["SybaseType"] = schemaRow[14].ToString();
            tableColumn.ExtendedProperties["ColumnSize"] = schemaRow[2].ToString();

            // For IQ and SQL Anywhere, any column the base typed as TimeSpan becomes DateTime
            // unless its native name is TIME, which is set back to TimeSpan; DATE columns become
            // SybaseDate.
            if (Provider is IQProvider || Provider is SQLAnywhereProvider)
            {
                if (tableColumn.DataType.FullName != null && tableColumn.DataType.FullName.Equals(typeof(TimeSpan).FullName))
                {
                    tableColumn.DataType = typeof(DateTime);
                }
                if (nativeDataTypeName == "TIME")
                {
                    tableColumn.DataType = typeof(TimeSpan);
                }
                if (nativeDataTypeName == "DATE")
                {
                    tableColumn.DataType = typeof(SybaseDate);
                }
            }

            // On ASE, TIME columns, and code-93 columns with no native type name, load as
            // TimeSpan; CreateTable later labels the nameless ones bigtime.
            if (Provider is SybaseProvider)
            {
                if (nativeDataTypeName == "TIME" || schemaRow[14].ToString() == "93" && string.IsNullOrEmpty(nativeDataTypeName))
                {
                    tableColumn.DataType = typeof(TimeSpan);
                }
            }

            // On ASE a DATE name or code 91 loads as SybaseDate, matching the date editor chosen
            // for code 91.
            if (Provider is SybaseProvider)
            {
                if (nativeDataTypeName == "DATE" || schemaRow[14].ToString() == "91")
                {
                    tableColumn.DataType = typeof(SybaseDate);
                }
            }

            // Code 93 with a native name is forced to DateTime; since this runs after the TimeSpan
            // rule, only nameless code-93 columns stay TimeSpan. For example BIGDATETIME reported
            // as 93 ends as DateTime, a nameless 93 as TimeSpan.
            if (Provider is SybaseProvider && schemaRow[14].ToString() == "93" && !string.IsNullOrEmpty(nativeDataTypeName))
            {
                tableColumn.DataType = typeof(DateTime);
            }

            // ASE NUMERIC and DECIMAL columns load as ASEToadDecimal and record their scale
            // (schema-row field 4) under Scale, which GetRepositoryItem turns into the edit mask.
            if (Provider is SybaseProvider)
            {
                if (nativeDataTypeName == "NUMERIC" || nativeDataTypeName == "DECIMAL")
                {
                    tableColumn.DataType = typeof(ASEToadDecimal);
                    tableColumn.ExtendedProperties[SCALE] = schemaRow[4].ToString();
                }
            }

            return tableColumn;
        }
        /// <summary>
        /// Dispatches on the parameter class: SAParameter goes to the SA binder and everything else
        /// to the ASE binder, which ignores objects that are not AseParameter.
        /// </summary>
        protected override void AssignParameterValueExt(IDataParameter param, object val)
        {
            if (param is SAParameter)
            {
                AssignSAParameterValue(param, val);
            }
            else
            {
                AssignASEParameterValue(param, val);
            }
        }

        /// <summary>
        /// Sets both the generic DbType and AseDbType from the exact runtime type of val and then
        /// stores val; ASEToadDecimal, TimeSpan and SybaseDate are converted and return early, and
        /// nulls return early with DBNull. Types not listed keep whatever types the parameter
        /// already had.
        /// </summary>
        private void AssignASEParameterValue(IDataParameter param, object val)
        {
            // Treating INullable values whose IsNull is true as null means SqlTypes nulls are
            // bound like null or DBNull.
            var nullable = val as INullable;
            if (param is AseParameter)
            {
                AseParameter messageParam = (AseParameter)param;
                bool isnull = val == null || (val is DBNull)
                    || (nullable != null && nullable.IsNull);
                // Null-mapping parameters report whether the source column is null, so they are
                // retyped as Int32 integer flags here.
                if (messageParam.SourceColumnNullMapping)
                {
                    messageParam.AseDbType = AseDbType.Integer;
                    messageParam.DbType = System.Data.DbType.Int32;
                    if (isnull)
                    {
                        messageParam.Value = 1;
                    }
                    else
                    {
                        messageParam.Value = DBNull.Value;
                    }
                }
                else
                {
                    if (isnull)
                    {
                        //Needed when using AseDataAdapter to import data into table with NULL-able fields
                        //Must have System.Data.DbType.Object instead of NotSet by default
                        if(messageParam.SourceColumn!=null)
                            messageParam.DbType = System.Data.DbType.Object;

                        messageParam.Value = DBNull.Value;
                        return;
                    }

                    // The match is on the exact type, so subclasses and boxed enums match no
                    // branch and keep the parameter's existing types.
                    Type t = val.GetType();
                    if (t == typeof(string))
                    {
                        messageParam.AseDbType = AseDbType.VarChar;
                        messageParam.DbType = System.Data.DbType.String;
                        // For ASE, DatabaseVersion borrows a connection and runs SELECT @@version,
                        // so this comparison queries the server each time a string value is bound.
                        if (DatabaseVersion() < new DatabaseVersion("12.5.0"))
                        {
                            //Must be set to VARCHAR for older database versions
                            ((AseParameter)param).AseDbType = AseDbType.VarChar;
                        }
                    }
                    else if (t == typeof(AseDecimal))
                    {
                        messageParam.DbType = System.Data.DbType.VarNumeric;
                        messageParam.AseDbType = AseDbType.Numeric;
                    }
                    else if (t == typeof(ASEToadDecimal))
                    {
                        // The wrapper is unwrapped to its inner value, so the driver receives its
                        // own numeric type instead of the grid wrapper.
                        messageParam.DbType = System.Data.DbType.VarNumeric;
                        messageParam.AseDbType = AseDbType.Numeric;
                        messageParam.Value = ((ASEToadDecimal)val).Value;
                        return;
                    }
                    else if (t == typeof(double))
                    {
                        messageParam.DbType = System.Data.DbType.Double;
                        messageParam.AseDbType = AseDbType.Double;
                    }
                    else if (t == typeof(DateTime))
                    {
                        messageParam.DbType = System.Data.DbType.DateTime;
                        messageParam.AseDbType = AseDbType.DateTime;
                    }
                    else if (t == typeof(bool))
                    {
                        messageParam.DbType = System.Data.DbType.Boolean;
                        messageParam.AseDbType = AseDbType.Bit;
                    }
                    else if (t == typeof(byte))
                    {
                        messageParam.DbType = System.Data.DbType.Byte;
                        messageParam.AseDbType = AseDbType.TinyInt;
                    }
                    else if (t == typeof(byte[]))
                    {
                        messageParam.DbType = System.Data.DbType.Binary;
                        messageParam.AseDbType = AseDbType.Image;
                    }
                    else if (t == typeof(decimal))
                    {
                        messageParam.DbType = System.Data.DbType.Decimal;
                        messageParam.AseDbType = AseDbType.Decimal;
                    }
                    else if (t == typeof(TimeSpan))
                    {
                        // TimeSpan values are sent as text such as "13:05:07", typed Time, and
                        // return before the final assignment.
                        messageParam.DbType = System.Data.DbType.Time;
                        messageParam.AseDbType = AseDbType.Time;
                        messageParam.Value = ((TimeSpan)val).ToString();
                        return;
                    }
                    else if (t == typeof(double))
                    {
                        messageParam.DbType = System.Data.DbType.Double;
                        messageParam.AseDbType = AseDbType.Double;
                    }
                    else if (t == typeof(Guid))
                    {
                        // Guids keep DbType.Guid but are declared VarChar on the ASE side.
                        messageParam.DbType = System.Data.DbType.Guid;
                        messageParam.AseDbType = AseDbType.VarChar;
                    }
                    else if (t == typeof(short))
                    {
                        messageParam.DbType = System.Data.DbType.Int16;
                        messageParam.AseDbType = AseDbType.SmallInt;
                    }
                    else if (t == typeof(int))
                    {
                        messageParam.DbType = System.Data.DbType.Int32;
                        messageParam.AseDbType = AseDbType.Integer;
                    }
                    else if (t == typeof(long))
                    {
                        messageParam.DbType = System.Data.DbType.Int64;
                        messageParam.AseDbType = AseDbType.BigInt;
                    }
                    else if (t == typeof(ushort))
                    {
                        messageParam.DbType = System.Data.DbType.UInt16;
                        messageParam.AseDbType = AseDbType.UnsignedSmallInt;
                    }
                    else if (t == typeof(uint))
                    {
                        messageParam.DbType = System.Data.DbType.UInt32;
                        messageParam.AseDbType = AseDbType.UnsignedInt;
                    }
                    else if (t == typeof(ulong))
                    {
                        messageParam.DbType = System.Data.DbType.UInt64;
                        messageParam.AseDbType = AseDbType.UnsignedBigInt;
                    }
                    else if (t == typeof(sbyte))
                    {
                        messageParam.DbType = System.Data.DbType.SByte;
                        messageParam.AseDbType = AseDbType.Binary;
                    }
                    else if (t == typeof(float))
                    {
                        messageParam.DbType = System.Data.DbType.Single;
                        messageParam.AseDbType = AseDbType.Real;
                    }
                    else if (t == typeof(DateTime))
                    {
                        messageParam.DbType = System.Data.DbType.DateTime;
                        messageParam.AseDbType = AseDbType.DateTime;
                    }
                    else if (t == typeof(SybaseDate))
                    {
                        // SybaseDate is sent through its parameterless ToString, typed Date; the
                        // SA binder passes the invariant culture instead.
                        messageParam.DbType = System.Data.DbType.Date;
                        messageParam.AseDbType = AseDbType.Date;
                        messageParam.Value = ((SybaseDate)val).ToString();
                        return;
                    }
                }
                param.Value = val;
            }
        }

        /// <summary>
        /// SA counterpart of the ASE binder: returns without change for non-SA parameters, writes 1
        /// or 0 flags for null mapping and DBNull for nulls, and otherwise sets DbType and SADbType
        /// by exact runtime type, formatting DateTime and SybaseDate values as strings.
        /// </summary>
        private void AssignSAParameterValue(IDataParameter param, object val)
        {
            var nullable = val as INullable;
            var saParam = param as SAParameter;
            if (saParam == null)
            {
                return;
            }

            // A value counts as null when it is null, DBNull, or an INullable reporting IsNull.
            bool isnull = val == null || (val is DBNull)
                || (nullable != null && nullable.IsNull);
            if (saParam.SourceColumnNullMapping)
            {
                saParam.SADbType = SADbType.Integer;
                saParam.DbType = System.Data.DbType.Int32;
                // Example: a null source value yields flag 1 and any other value yields 0.
                saParam.Value = isnull ? 1 : 0;
            }
            else if (isnull)
            {
                saParam.Value = DBNull.Value;
            }
            else
            {
                Type t = val.GetType();
                if (t == typeof(string))
                {
                    saParam.DbType = System.Data.DbType.String;
                    saParam.SADbType = SADbType.VarChar;
                }
                else if (t == typeof(double))
                {
                    saParam.DbType = System.Data.DbType.Double;
                    saParam.SADbType = SADbType.Double;
                }
                else if (t == typeof(DateTime))
                {
                    saParam.DbType = System.Data.DbType.DateTime;
                    saParam.SADbType = SADbType.DateTime;

                    // The invariant culture writes times as 24-hour HH:mm:ss with no AM or PM
                    // marker, so this test finds no "M" and the yyyy-MM-dd HH:mm:ss form is used;
                    // fractions of a second appear in neither pattern and are dropped.
                    var tmpDt = (DateTime) val;
                    saParam.Value = tmpDt.ToString(CultureInfo.InvariantCulture).Contains("M")
                        ? tmpDt.ToString("yyyy-MM-dd hh:mm:ss")
                        : tmpDt.ToString("yyyy-MM-dd HH:mm:ss");
                    return;
                }
                else if (t == typeof(bool))
                {
                    saParam.DbType = System.Data.DbType.Boolean;
                    saParam.SADbType = SADbType.Bit;
                }
                else if (t == typeof(byte))
                {
                    saParam.DbType = System.Data.DbType.Byte;
                    saParam.SADbType = SADbType.TinyInt;
                }
                else if (t == typeof(byte[]))
                {
                    saParam.DbType = System.Data.DbType.Binary;
                    saParam.SADbType = SADbType.Binary;
                }
                else if (t == typeof(decimal))
                {
                    saParam.DbType = System.Data.DbType.Decimal;
                    saParam.SADbType = SADbType.Decimal;
                }
                else if (t == typeof(TimeSpan))
                {
                    // TimeSpan values are passed as they are with SA Time type, unlike the ASE
                    // binder, which sends text.
                    saParam.DbType = System.Data.DbType.Time;
                    saParam.SADbType = SADbType.Time;
                }
                else if (t == typeof(double))
                {
                    saParam.DbType = System.Data.DbType.Double;
                    saParam.SADbType = SADbType.Double;
                }
                else if (t == typeof(Guid))
                {
                    saParam.DbType = System.Data.DbType.Guid;
                    saParam.SADbType = SADbType.VarChar;
                }
                else if (t == typeof(short))
                {
                    saParam.DbType = System.Data.DbType.Int16;
                    saParam.SADbType = SADbType.SmallInt;
                }
                else if (t == typeof(int))
                {
                    saParam.DbType = System.Data.DbType.Int32;
                    saParam.SADbType = SADbType.Integer;
                }
                else if (t == typeof(long))
                {
                    saParam.DbType = System.Data.DbType.Int64;
                    saParam.SADbType = SADbType.BigInt;
                }
                else if (t == typeof(ushort))
                {
                    saParam.DbType = System.Data.DbType.UInt16;
                    saParam.SADbType = SADbType.UnsignedSmallInt;
                }
                else if (t == typeof(uint))
                {
                    saParam.DbType = System.Data.DbType.UInt32;
                    saParam.SADbType = SADbType.UnsignedInt;
                }
                else if (t == typeof(ulong))
                {
                    saParam.DbType = System.Data.DbType.UInt64;
                    saParam.SADbType = SADbType.UnsignedBigInt;
                }
                else if (t == typeof(sbyte))
                {
                    saParam.DbType = System.Data.DbType.SByte;
                    saParam.SADbType = SADbType.Binary;
                }
                else if (t == typeof(float))
                {
                    saParam.DbType = System.Data.DbType.Single;
                    saParam.SADbType = SADbType.Real;
                }
                else if (t == typeof(DateTime))
                {
                    saParam.DbType = System.Data.DbType.DateTime;
                    saParam.SADbType = SADbType.DateTime;

                    var tmpDt = (DateTime)val;
                    saParam.Value = tmpDt.ToString(CultureInfo.InvariantCulture).Contains("M")
                        ? tmpDt.ToString("yyyy-MM-dd hh:mm:ss")
                        : tmpDt.ToString("yyyy-MM-dd HH:mm:ss");
                    return;
                }
                else if (t == typeof(SybaseDate))
                {
                    // SybaseDate goes as invariant-culture text typed Date and returns before the
                    // final assignment.
                    saParam.DbType = System.Data.DbType.Date;
                    saParam.SADbType = SADbType.Date;
                    saParam.Value = ((SybaseDate)val).ToString(CultureInfo.InvariantCulture);
                    return;
                }
                saParam.Value = val;
            }
        }

        /// <summary>
        /// Applies a type name and an "other" string of size, precision and scale joined by the
        /// invariant list separator, a comma, as GetOtherInformation produces. Example: "50,10,2"
        /// sets Size 50, Precision 10 and Scale 2; empty or unparsable fields leave the existing
        /// values, and a parameter that is not ASE is cast to SAParameter.
        /// </summary>
        public override void AssignParameterType(IDataParameter par, string datatype, string other)
        {
            AseParameter parameter = par as AseParameter;
            if (parameter != null)
            {
                #region AseParameter
                AseParameter param = parameter;
                if (datatype != null)
                {
                    try
                    {
                        // ASE names go through SetParametersType, which maps names it does not
                        // list to String/VarChar.
                        SetParametersType(par, datatype);
                    }
                    catch (ArgumentException)
                    {
                    }
                }
                if (other != null)
                {
                    // StringSplitOptions.None keeps empty fields, so ",,2" sets only the scale
                    // while size and precision stay as they were.
                    string[] items = other.Split(new string[] { CultureInfo.InvariantCulture.TextInfo.ListSeparator }, StringSplitOptions.None);
                    if (items.Length > 0)
                    {
                        int i;
                        if (items[0].Length > 0 && int.TryParse(items[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                        {
                            param.Size = i;
                        }
                    }

                    byte b;
                    if (items.Length > 1)
                    {
                        // Precision and scale must fit a byte (0 to 255); larger numbers fail
                        // byte.TryParse and are ignored.
                        if (items[1].Length > 0 && byte.TryParse(items[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out b))
                        {
                            param.Precision = b;
                        }
                    }

                    if (items.Length > 2)
                    {
                        if (items[2].Length > 0 && byte.TryParse(items[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out b))
                        {
                            param.Scale = b;
                        }
                    }
                }
                #endregion
            }
            else
            {
                #region SAParameter
                SAParameter param = (SAParameter)par;
                if (datatype != null)
                {
                    try
                    {
                        // SA names are parsed case-insensitively as SADbType member names, so
                        // "varchar" gives SADbType.VarChar; an unknown name throws
                        // ArgumentException, which is swallowed, leaving the type that was already
                        // set.
                        param.SADbType = (SADbType)Enum.Parse(typeof(SADbType), datatype, true);
                    }
                    catch (ArgumentException)
                    {
                    }
                }
                if (other != null)
                {
                    string[] items = other.Split(new string[] { CultureInfo.InvariantCulture.TextInfo.ListSeparator }, StringSplitOptions.None);
                    if (items.Length > 0)
                    {
                        int i;
                        if (items[0].Length > 0 && int.TryParse(items[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                        {
                            param.Size = i;
                        }
                    }

                    byte b;
                    if (items.Length > 1)
                    {
                        if (items[1].Length > 0 && byte.TryParse(items[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out b))
                        {
                            param.Precision = b;
                        }
                    }

                    if (items.Length > 2)
                    {
                        if (items[2].Length > 0 && byte.TryParse(items[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out b))
                        {
                            param.Scale = b;
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Builds a parameter of the driver family matching the provider; IQ and SQL Anywhere get
        /// SAParameter, everything else AseParameter.
        /// </summary>
        public override IDataParameter CreateParameter(string datatype, string other)
        {
            if (Provider is IQProvider || Provider is SQLAnywhereProvider)
            {
                return CreateSAParameter(datatype, other);
            }
            return CreateASEParameter(datatype, other);
        }

        private IDataParameter CreateASEParameter(string datatype, string other)
        {
            // New ASE parameters start as String/VarChar, so a null type name leaves a VarChar
            // parameter.
            AseParameter param = new AseParameter { DbType = System.Data.DbType.String, AseDbType = AseDbType.VarChar };
            AssignParameterType(param, datatype, other);
            return param;
        }

        private IDataParameter CreateSAParameter(string datatype, string other)
        {
            SAParameter param = new SAParameter { DbType = System.Data.DbType.String, SADbType = SADbType.VarChar };
            AssignParameterType(param, datatype, other);
            return param;
        }

        /// <summary>
        /// Asks the server for a stored procedure's parameter list through the driver's command
        /// builder. For ASE the borrowed connection is switched to databaseName first; for IQ and
        /// SQL Anywhere databaseName is not used and a metadata connection is taken instead.
        /// </summary>
        public DbParameterCollection ObtainParameters(string databaseName, string procedureName)
        {
            DbParameterCollection param;

            if (Provider is SybaseProvider)
            {
                // Db() hands out a connection that must go back through Release, which the finally
                // blocks below do on both paths.
                IDbConnection aseDb = Db();
                var c = aseDb as AseConnection;

                c.ChangeDatabase(databaseName);

                try
                {
                    using (AseCommand command = c.CreateCommand())
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.CommandText = procedureName;
                        AseCommandBuilder.DeriveParameters(command);
                        param = command.Parameters;
                    }
                }
                finally
                {
                    Release(aseDb);
                }
                return param;
            }
            //Assume Anywhere or IQ connection
            IDbConnection saDb = Db(ConnectionType.Metadata);
            // The direct cast means the metadata connection must be an SAConnection on this path.
            var conn = (SAConnection)saDb;

            try
            {
                using (var command = conn.CreateCommand())
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = procedureName;
                    SACommandBuilder.DeriveParameters(command);
                    param = command.Parameters;
                }
            }
            finally
            {
                Release(saDb);
            }
            return param;
        }

        /// <summary>
        /// Builds unbound parameters from the parameter table of an ASE or SA function TRL object:
        /// name, direction from the Mode text, type, and sizes. Mode values other than in, out or
        /// inout, compared case-insensitively, leave Direction at the parameter's default.
        /// </summary>
        public List<IDataParameter> ObtainFunctionParameters(ITrl trl)
        {
            List<IDataParameter> paramList = new List<IDataParameter>();

            FastTable result = null;
            if (trl is Trl.ASE.Function.FunctionTrl)
            {
                result = (trl as Trl.ASE.Function.FunctionTrl).Parameters.FastTable;
            }
            else if (trl is Trl.SA.Function.FunctionTrl)
            {
                result = (trl as Trl.SA.Function.FunctionTrl).Parameters.FastTable;
            }

            // result is set only for the two function TRL classes above.
            foreach (FastRow row in result.Rows)
            {
                var name = row["Parameter_name"].ToString();
                var direction = row["Mode"].ToString();

                IDataParameter p;
                // The parameter class follows the TRL's connection provider, while the column
                // names read below follow the TRL class, and the casts below expect the two to
                // agree.
                if (trl.Connection.Provider is SybaseProvider)
                {
                    p = new AseParameter();
                }
                else
                {
                    p = new SAParameter();
                }

                p.ParameterName = name;

                if (direction.Equals("in", StringComparison.InvariantCultureIgnoreCase))
                {
                    p.Direction = ParameterDirection.Input;
                }
                else if (direction.Equals("out", StringComparison.InvariantCultureIgnoreCase))
                {
                    p.Direction = ParameterDirection.Output;
                }
                else if (direction.Equals("inout", StringComparison.InvariantCultureIgnoreCase))
                {
                    p.Direction = ParameterDirection.InputOutput;
                }

                if (trl is Trl.ASE.Function.FunctionTrl)
                {
                    // ASE rows supply Type, Length, Prec and Scale; null or unparsable entries
                    // stay 0, and the byte casts keep only the low eight bits of larger numbers.
                    SetParametersType(p, row["Type"].ToString());

                    int length = 0;
                    int precision = 0;
                    int scale = 0;

                    if (row["Length"] != null)
                    {
                        int.TryParse(row["Length"].ToString(), out length);
                    }
                    if (row["Prec"] != null)
                    {
                        int.TryParse(row["Prec"].ToString(), out precision);
                    }

                    if (row[SCALE] != null)
                    {
                        int.TryParse(row[SCALE].ToString(), out scale);
                    }

                    ((AseParameter)p).Size = length;
                    ((AseParameter)p).Precision = (byte)precision;
                    ((AseParameter)p).Scale = (byte)scale;
                }
                else
                {
                    //Anywhere function
                    SetParametersType(p, row["domain_name"].ToString());

                    // SA function rows supply domain_name, width and scale; precision is not read
                    // and stays 0.
                    int length = 0;
                    int precision = 0;
                    int scale = 0;

                    if (row["width"] != null)
                    {
                        int.TryParse(row["width"].ToString(), out length);
                    }

                    if (row["scale"] != null)
                    {
                        int.TryParse(row["scale"].ToString(), out scale);
                    }

                    ((SAParameter)p).Size = length;
                    ((SAParameter)p).Precision = (byte)precision;
                    ((SAParameter)p).Scale = (byte)scale;
                }

                paramList.Add(p);
            }

            return paramList;
        }

        /// <summary>
        /// Same construction as ObtainFunctionParameters for procedure TRL objects, except that ASE
        /// float parameters get a fixed precision and scale and SA rows take their type from
        /// parm_type.
        /// </summary>
        public List<IDataParameter> ObtainProcedureParameters(ITrl trl)
        {
            List<IDataParameter> paramList = new List<IDataParameter>();

            FastTable result = null;
            if (trl is Trl.ASE.Procedure.ProcedureTrl)
            {
                result = (trl as Trl.ASE.Procedure.ProcedureTrl).Parameters.FastTable;
            }
            else if (trl is Trl.SA.Procedure.ProcedureTrl)
            {
                result = (trl as Trl.SA.Procedure.ProcedureTrl).Parameters.FastTable;
            }

            foreach (FastRow row in result.Rows)
            {
                var name = row["Parameter_name"].ToString();
                var direction = row["Mode"].ToString();

                IDataParameter p;
                if (trl.Connection.Provider is SybaseProvider)
                {
                    p = new AseParameter();
                }
                else
                {
                    p = new SAParameter();
                }

                p.ParameterName = name;

                if (direction.Equals("in", StringComparison.InvariantCultureIgnoreCase))
                {
                    p.Direction = ParameterDirection.Input;
                }
                else if (direction.Equals("out", StringComparison.InvariantCultureIgnoreCase))
                {
                    p.Direction = ParameterDirection.Output;
                }
                else if (direction.Equals("inout", StringComparison.InvariantCultureIgnoreCase))
                {
                    p.Direction = ParameterDirection.InputOutput;
                }

                if (trl is Trl.ASE.Procedure.ProcedureTrl)
                {
                    SetParametersType(p, row["Type"].ToString());

                    // ASE float parameters get precision 18 and scale 4 regardless of the Prec and
                    // Scale columns; only the length is taken from the row.
                    if (row["Type"].ToString().ToLower().Equals("float"))
                    {
                        int length = 0;
                        int precision = 18; //maximum default precission. Auto-handled by the driver 
                        int scale = 4;
                        if (row["Length"] != null)
                        {
                            int.TryParse(row["Length"].ToString(), out length);
                        }
                        ((AseParameter)p).Size = length;
                        ((AseParameter)p).Precision = (byte)precision;
                        ((AseParameter)p).Scale = (byte)scale;
                    }
                    else
                    {
                        int length = 0;
                        int precision = 0;
                        int scale = 0;
                        if (row["Length"] != null)
                        {
                            int.TryParse(row["Length"].ToString(), out length);
                        }
                        if (row["Prec"] != null)
                        {
                            int.TryParse(row["Prec"].ToString(), out precision);
                        }
                        if (row[SCALE] != null)
                        {
                            int.TryParse(row[SCALE].ToString(), out scale);
                        }
                        ((AseParameter)p).Size = length;
                        ((AseParameter)p).Precision = (byte)precision;
                        ((AseParameter)p).Scale = (byte)scale;
                    }
                }
                else
                {
                    //Anywhere procedure
                    SetParametersType(p, row["parm_type"].ToString());

                    // SA procedure rows are typed from parm_type, whereas SA function rows use
                    // domain_name.
                    int length = 0;
                    int precision = 0;
                    int scale = 0;

                    if (row["width"] != null)
                    {
                        int.TryParse(row["width"].ToString(), out length);
                    }

                    if (row["scale"] != null)
                    {
                        int.TryParse(row["scale"].ToString(), out scale);
                    }

                    ((SAParameter)p).Size = length;
                    ((SAParameter)p).Precision = (byte)precision;
                    ((SAParameter)p).Scale = (byte)scale;
                }

                paramList.Add(p);
            }

            return paramList;
        }

        /// <summary>
        /// Translates a type name, case-insensitively, into DbType plus the provider type of the
        /// parameter passed in; names not listed become String/VarChar. Any parameter that is not
        /// an AseParameter is cast to SAParameter.
        /// </summary>
        public void SetParametersType(IDataParameter param, string typeString)
        {
            bool useAse = param is AseParameter;

            // The lower-cased name is matched exactly, so a name with a length suffix such as
            // "varchar(30)" reaches the default branch.
            switch (typeString.ToLower())
            {
                case "bigint":
                    param.DbType = System.Data.DbType.Int64;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.BigInt;
                    else
                        ((SAParameter)param).SADbType = SADbType.BigInt;
                    break;
                case "binary":
                    param.DbType = System.Data.DbType.Binary;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.Binary;
                    else
                        ((SAParameter)param).SADbType = SADbType.Binary;
                    break;
                case "bit":
                    param.DbType = System.Data.DbType.Boolean;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.Bit;
                    else
                        ((SAParameter)param).SADbType = SADbType.Bit;
                    break;
                case "char":
                    param.DbType = System.Data.DbType.String;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.Char;
                    else
                        ((SAParameter)param).SADbType = SADbType.Char;
                    break;
                case "date":
                    param.DbType = System.Data.DbType.Date;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.Date;
                    else
                        ((SAParameter)param).SADbType = SADbType.Date;
                    break;
                case "datetime":
                    param.DbType = System.Data.DbType.DateTime;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.DateTime;
                    else
                        ((SAParameter)param).SADbType = SADbType.DateTime;
                    break;
                // datetime2 and datetimeoffset keep their own DbType, but the provider type is
                // plain DateTime for both drivers.
                case "datetime2":
                    param.DbType = System.Data.DbType.DateTime2;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.DateTime;
                    else
                        ((SAParameter)param).SADbType = SADbType.DateTime;
                    break;
                case "datetimeoffset":
                    param.DbType = System.Data.DbType.DateTimeOffset;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.DateTime;
                    else
                        ((SAParameter)param).SADbType = SADbType.DateTime;
                    break;
                case "decimal":
                    param.DbType = System.Data.DbType.Decimal;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.Decimal;
                    else
                        ((SAParameter)param).SADbType = SADbType.Decimal;
                    break;
                // float maps to DbType.Decimal; ASE declares it Double while SA declares it
                // Decimal.
                case "float":
                    param.DbType = System.Data.DbType.Decimal;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.Double;
                    else
                        ((SAParameter)param).SADbType = SADbType.Decimal;
                    break;
                case "image":
                    param.DbType = System.Data.DbType.Binary;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.Image;
                    else
                        ((SAParameter)param).SADbType = SADbType.Image;
                    break;
                case "integer":
                case "int":
                    param.DbType = System.Data.DbType.Int32;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.Integer;
                    else
                        ((SAParameter)param).SADbType = SADbType.Integer;
                    break;
                case "money":
                    param.DbType = System.Data.DbType.Decimal;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.Money;
                    else
                        ((SAParameter)param).SADbType = SADbType.Money;
                    break;
                case "nchar":
                    param.DbType = System.Data.DbType.String;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.NChar;
                    else
                        ((SAParameter)param).SADbType = SADbType.NChar;
                    break;
                case "ntext":
                    param.DbType = System.Data.DbType.String;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.Text;
                    else
                        ((SAParameter)param).SADbType = SADbType.Text;
                    break;
                case "numeric":
                    param.DbType = System.Data.DbType.Decimal;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.Numeric;
                    else
                        ((SAParameter)param).SADbType = SADbType.Numeric;
                    break;
                case "nvarchar":
                    param.DbType = System.Data.DbType.String;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.NVarChar;
                    else
                        ((SAParameter)param).SADbType = SADbType.NVarChar;
                    break;
                case "real":
                    param.DbType = System.Data.DbType.Single;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.Real;
                    else
                        ((SAParameter)param).SADbType = SADbType.Real;
                    break;
                case "smalldatetime":
                    param.DbType = System.Data.DbType.DateTime;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.SmallDateTime;
                    else
                        ((SAParameter)param).SADbType = SADbType.SmallDateTime;
                    break;
                // bigdatetime is declared as plain DateTime for both drivers.
                case "bigdatetime":
                    param.DbType = System.Data.DbType.DateTime;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.DateTime;
                    else
                        ((SAParameter)param).SADbType = SADbType.DateTime;
                    break;
                case "smallint":
                    param.DbType = System.Data.DbType.Int16;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.SmallInt;
                    else
                        ((SAParameter)param).SADbType = SADbType.SmallInt;
                    break;
                case "smallmoney":
                    param.DbType = System.Data.DbType.Decimal;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.SmallMoney;
                    else
                        ((SAParameter)param).SADbType = SADbType.SmallMoney;
                    break;
                case "text":
                    param.DbType = System.Data.DbType.String;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.Text;
                    else
                        ((SAParameter)param).SADbType = SADbType.Text;
                    break;
                // bigtime and time share the Time types.
                case "bigtime":
                case "time":
                    param.DbType = System.Data.DbType.Time;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.Time;
                    else
                        ((SAParameter)param).SADbType = SADbType.Time;
                    break;
                // timestamp is given System.Data.DbType.Time, but the provider-specific type is TimeStamp.
                case "timestamp":
                    param.DbType = System.Data.DbType.Time;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.TimeStamp;
                    else
                        ((SAParameter)param).SADbType = SADbType.TimeStamp;
                    break;
                case "tinyint":
                    param.DbType = System.Data.DbType.Byte;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.TinyInt;
                    else
                        ((SAParameter)param).SADbType = SADbType.TinyInt;
                    break;
                // ASE has no unique-identifier type in this table and uses VarChar, while SA uses
                // UniqueIdentifier.
                case "uniqueidentifier":
                    param.DbType = System.Data.DbType.Guid;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.VarChar;
                    else
                        ((SAParameter)param).SADbType = SADbType.UniqueIdentifier;
                    break;
                case "varbinary":
                    param.DbType = System.Data.DbType.Binary;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.VarBinary;
                    else
                        ((SAParameter)param).SADbType = SADbType.VarBinary;
                    break;
                case "varchar":
                    param.DbType = System.Data.DbType.String;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.VarChar;
                    else
                        ((SAParameter)param).SADbType = SADbType.VarChar;
                    break;
                // xml keeps DbType.Xml, but ASE declares VarChar and SA declares Xml.
                case "xml":
                    param.DbType = System.Data.DbType.Xml;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.VarChar;
                    else
                        ((SAParameter)param).SADbType = SADbType.Xml;
                    break;
                // Unrecognised names, including SA-only ones such as "long varchar", end up as
                // String/VarChar.
                default:
                    param.DbType = System.Data.DbType.String;
                    if (useAse)
                        ((AseParameter)param).AseDbType = AseDbType.VarChar;
                    else
                        ((SAParameter)param).SADbType = SADbType.VarChar;
                    break;
            }
        }

        //ImportData Stuff
        protected override bool ImportDataAllowedInternal
        {
            // Import is allowed for every provider; ImportDataInternal picks bulk or
            // statement-based loading.
            get { return true; }
        }

        /// <summary>
        /// Chooses one of four import paths: bulk copy when the connection options enable it,
        /// otherwise batched INSERT text. Within each, an SAConnection goes to the SA variant and
        /// any other connection to the ASE variant.
        /// </summary>
        protected override void ImportDataInternal(IDbConnection dbConnection, string tableName, FastTable fastTable, int[] columnMapping, ref long imported)
        {
            // ConnectOptions must be a SybaseConnectMediator, since the direct cast throws
            // otherwise.
            SybaseConnectMediator bulkCopyConnectMediator = (SybaseConnectMediator)ConnectOptions;
            if (bulkCopyConnectMediator.BulkCopyEnabled)
            {
                if (dbConnection is SAConnection)
                {
                    ImportDataInternalBulkSA(dbConnection, tableName, fastTable, columnMapping, ref imported);
                    return;
                }
                ImportDataInternalBulkAse(dbConnection, tableName, fastTable, columnMapping, ref imported);
                return;
            }

            if (dbConnection is SAConnection)
            {
                ImportDataInternalSA(dbConnection, tableName, fastTable, columnMapping, ref imported);
                return;
            }
            ImportDataInternalAse(dbConnection, tableName, fastTable, columnMapping, ref imported);
        }

        /// <summary>
        /// Bulk-copies the whole table in one WriteToServer call, passing the connection's current
        /// transaction; columnMapping is not used on this path.
        /// </summary>
        private void ImportDataInternalBulkSA(IDbConnection dbConnection, string tableName, FastTable fastTable, int[] columnMapping, ref long imported)
        {

            var bulkCopy = new SABulkCopy((SAConnection)dbConnection, SABulkCopyOptions.Default, (SATransaction)Transaction(dbConnection));
            // Brackets are removed and only the part after the last dot is kept, so
            // "[db].[dbo].[T]" targets T.
            tableName = tableName.Replace("[", "").Replace("]", "");
            bulkCopy.DestinationTableName = tableName.Split('.').Last();
            bulkCopy.WriteToServer(fastTable.GetDataTable(new SystemDatatypeConversion()));
            // imported grows by the number of source rows, not by a count reported by the server.
            imported = imported + fastTable.Rows.Count;
        }

        /// <summary>
        /// Same as the SA bulk path, except that no transaction is passed to AseBulkCopy.
        /// </summary>
        private void ImportDataInternalBulkAse(IDbConnection dbConnection, string tableName, FastTable fastTable, int[] columnMapping, ref long imported)
        {
            // AseBulkCopy receives only the connection, with no options or transaction object.
            var bulkCopy = new AseBulkCopy((AseConnection)dbConnection);
            tableName = tableName.Replace("[", "").Replace("]", "");
            bulkCopy.DestinationTableName = tableName.Split('.').Last();
            bulkCopy.WriteToServer(fastTable.GetDataTable(new SystemDatatypeConversion()));
            imported = imported + fastTable.Rows.Count;
        }

        /// <summary>
        /// Builds one statement per batch, insert into T (cols) select v1,... union all select ...,
        /// holding up to 1000 rows or about MAX_BATCH_LEN characters, and runs it through
        /// ExecuteBatchSA. insertHeader, the text up to the column list, is used only in mismatch
        /// messages.
        /// </summary>
        private void ImportDataInternalSA(IDbConnection dbConnection, string tableName, FastTable fastTable, int[] columnMapping, ref long imported)
        {
            StringBuilder insertStatement = new StringBuilder();
            insertStatement.AppendFormat("insert into {0} (", tableName);
            int rowsToExecute = 0;
            // BuildColumnList appends the column names to the statement and returns the columns
            // whose values are read from each row.
            ColumnInfo[] columns = ImportData.BuildColumnList(this, fastTable, insertStatement, Scheme);
            string insertHeader = insertStatement.ToString();
            insertStatement.Append(") ");
            // startOfSelect marks where row text begins; resetting Length to it reuses the header
            // for each new batch without rebuilding it.
            int startOfSelect = insertStatement.Length;
            const int maxBatch = 1000;

            foreach (FastRow rowData in fastTable)
            {
                if (rowsToExecute == 0)
                {
                    // Start new batch
                    insertStatement.Length = startOfSelect;
                }
                else
                {
                    // Add a new select to existing batch
                    insertStatement.Append("union all ");
                }

                insertStatement.Append("select ");

                bool firstColumn = true;
                foreach (ColumnInfo column in columns)
                {
                    bool quoted;
                    string literal;
                    // With a mapping, column.Index is looked up in columnMapping to find the
                    // source field; an index past the mapping's end reads the row directly at
                    // column.Index.
                    object value = columnMapping != null && column.Index < columnMapping.Length ? rowData[columnMapping[column.Index]] : rowData[column.Index];
                    //We need to make sure this is not an alias string type
                    if (value != null && fastTable.Columns[column.Index].DataType == typeof(string))
                    {
                        // String columns skip ValueToSQLLiteral and are always quoted, so a
                        // numeric-looking string stays a string literal.
                        quoted = true;
                        literal = value.ToString();
                    }
                    else if (!ValueToSQLLiteral(value, out quoted, out literal))
                    {
                        // Reached when ValueToSQLLiteral returns false, which only the base
                        // implementation can do; non-null values are rendered here.
                        if (value != null)
                        {
                            //Check for currency decimal separator
                            if (IsNumericType(value.GetType()) && !CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.Equals("."))
                            {
                                // Numbers are forced to use a dot as decimal mark, so 3,75 in a
                                // comma culture is written 3.75.
                                NumberFormatInfo format = (NumberFormatInfo)CultureInfo.InstalledUICulture.NumberFormat.Clone();
                                format.NumberDecimalSeparator = ".";
                                literal = string.Format(format, "{0}", value);
                            }
                            else
                                literal = value.ToString();
                        }
                        // quoted is true only for strings here, so numbers are written bare.
                        quoted = value is string;
                    }

                    if (firstColumn)
                    {
                        firstColumn = false;
                    }
                    else
                    {
                        insertStatement.Append(",");
                    }

                    // A null literal, from null, DBNull, SqlBinary or an INullable null, is
                    // written as the keyword null.
                    if (literal == null)
                    {
                        insertStatement.Append("null");
                    }
                    else if (quoted || value is DateTime)
                    {
                        // Single quotes are doubled, so it's becomes 'it''s'; DateTime values are
                        // quoted even if the conversion did not flag them as strings.
                        insertStatement.AppendFormat("'{0}'", literal.Replace("'", "''"));
                    }
                    else
                    {
                        insertStatement.Append(literal);
                    }
                }

                insertStatement.Append(" ");

                rowsToExecute++;
                // The batch is sent right after the row that reaches 1000 rows or pushes the text
                // past MAX_BATCH_LEN; resetting rowsToExecute makes the next row restart at
                // startOfSelect.
                if (rowsToExecute >= maxBatch || insertStatement.Length > MAX_BATCH_LEN)
                {
                    ExecuteBatchSA(dbConnection, insertStatement.ToString(), ref imported, rowsToExecute, insertHeader);
                    rowsToExecute = 0;
                }
            }

            // Execute anything remaining
            if (rowsToExecute > 0)
            {
                // Rows left in the final partial batch are sent here; an empty table sends
                // nothing.
                ExecuteBatchSA(dbConnection, insertStatement.ToString(), ref imported, rowsToExecute, insertHeader);
            }
        }

        /// <summary>
        /// Adds the server's affected count to imported; if it differs from the rows in the batch,
        /// a debug confirmation naming the header and both counts is shown outside batch mode. A
        /// mismatch never stops the import.
        /// </summary>
        private void ExecuteBatchSA(IDbConnection dbConnection, string text, ref long imported, int blockRows, string errorMessage)
        {
            int rowsAffected = Execute(dbConnection, text);
            imported = imported + rowsAffected;
            // Example: a 1000-row batch reporting 998 adds 998 to imported and shows the message.
            if (rowsAffected != blockRows)
            {
                string message = Global.GetString("{0}...\nRows affected: {1} Expected Rows: {2}", errorMessage, rowsAffected, blockRows);
                if (!Global.BatchMode)
                {
                    ConfirmationForm.Show(Gui.Confirmations.Confirmations.DebugConfirm, Global.ApplicationTitle, message);
                }
            }
        }

        private void ImportDataInternalAse(IDbConnection dbConnection, string tableName, FastTable fastTable, int[] columnMapping, ref long imported)
        {
            /* Implementation Notes:
             * An easy method of performing aggregated inserts is using UNION in a SELECT statement but ASE does not allow this.
             * A faster method that ASE does allow is to use VALUES, but this only has three forms:
             * - INSERT INTO table VALUES(.....)
             * - INSERT INTO table (columns) VALUES(...)
             * - INSERT INTO table DEFAULT VALUES
             * This later form does not allow us to specify different literals for each row, unlike UNIONs.
             * To get around this the INSERT statement is varied slightly so that it takes the form:
             * insert into user.table (columns) values (...)
             *   insert into user.table (columns) values (....)
             * They are not separated by anything (CRLF is purely for clarification). */
            StringBuilder insertStatement = new StringBuilder();
            // The column list is built once into its own builder so every chained insert in a
            // batch can repeat it verbatim.
            insertStatement.AppendFormat("insert into {0} (", tableName);
            StringBuilder columnList = new StringBuilder();
            int rowsToExecute = 0;
            ColumnInfo[] columns = ImportData.BuildColumnList(this, fastTable, columnList, Scheme);
            insertStatement.Append(columnList.ToString());
            string insertHeader = insertStatement.ToString();
            insertStatement.Append(") values ");
            // startOfValues marks where the first row's values begin; later rows in the same batch
            // repeat the whole insert header before their values.
            int startOfValues = insertStatement.Length;
            const int maxBatch = 1000;

            // Loop over each for and insert
            foreach (FastRow rowData in fastTable)
            {
                if (rowsToExecute == 0)
                {
                    // Start new batch
                    insertStatement.Length = startOfValues;
                }
                else
                {
                    // Add a new insert to existing batch
                    insertStatement.AppendFormat("insert into {0} (", tableName);
                    insertStatement.Append(columnList.ToString());
                    insertStatement.Append(") values ");
                }

                insertStatement.Append("(");
                bool firstColumn = true;
                foreach (ColumnInfo column in columns)
                {
                    bool quoted;
                    string literal;
                    object value = columnMapping != null && column.Index < columnMapping.Length ? rowData[columnMapping[column.Index]] : rowData[column.Index];
                    //We need to make sure this is not an alias string type
                    if (value != null && fastTable.Columns[column.Index].DataType == typeof(string))
                    {
                        quoted = true;
                        literal = value.ToString();
                    }
                    else if (!ValueToSQLLiteral(value, out quoted, out literal))
                    {
                        if (value != null)
                        {
                            //Check for currency decimal separator
                            if (IsNumericType(value.GetType()) && !CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.Equals("."))
                            {
                                NumberFormatInfo format = (NumberFormatInfo)CultureInfo.InstalledUICulture.NumberFormat.Clone();
                                format.NumberDecimalSeparator = ".";
                                literal = string.Format(format, "{0}", value);
                            }
                            else
                                literal = value.ToString();
                        }
                        quoted = value is string;
                    }

                    if (firstColumn)
                    {
                        firstColumn = false;
                    }
                    else
                    {
                        insertStatement.Append(",");
                    }

                    if (literal == null)
                    {
                        insertStatement.Append("null");
                    }
                    else if (quoted || value is DateTime || value is SybaseDate)
                    {
                        // SybaseDate values are quoted here as well, unlike the SA path, so their
                        // text is sent as a string literal.
                        insertStatement.AppendFormat("'{0}'", literal.Replace("'", "''"));
                    }
                    else
                    {
                        insertStatement.Append(literal);
                    }
                }
                insertStatement.Append(")\n");

                rowsToExecute++;
                // Flush rules match the SA path: 1000 rows or more than MAX_BATCH_LEN characters
                // after a row.
                if (rowsToExecute >= maxBatch || insertStatement.Length > MAX_BATCH_LEN)
                {
                    ExecuteBatchAse(dbConnection, insertStatement.ToString(), ref imported, rowsToExecute, insertHeader);
                    rowsToExecute = 0;
                }
            }

            // Execute anything remaining
            if (rowsToExecute > 0)
            {
                ExecuteBatchAse(dbConnection, insertStatement.ToString(), ref imported, rowsToExecute, insertHeader);
            }
        }

        /// <summary>
        /// Like ExecuteBatchSA but with an adjusted count: a 1000-row batch reporting 1 is counted
        /// as 1000, while one reporting 998 adds 998 and shows the mismatch message.
        /// </summary>
        private void ExecuteBatchAse(IDbConnection dbConnection, string text, ref long imported, int blockRows, string errorMessage)
        {
            int rowsAffected = Execute(dbConnection, text);
            // Special case to handle ASEs incorrect handling of multiple insert statements
            if (rowsAffected == 1 && blockRows > 1)
            {
                // After this substitution the comparison below no longer flags the one-row report.
                rowsAffected = blockRows;
            }
            imported = imported + rowsAffected;
            if (rowsAffected != blockRows)
            {
                string message = Global.GetString("{0}...\nRows affected: {1} Expected Rows: {2}", errorMessage, rowsAffected, blockRows);
                if (!Global.BatchMode)
                {
                    ConfirmationForm.Show(Gui.Confirmations.Confirmations.DebugConfirm, Global.ApplicationTitle, message);
                }
            }
        }

        /// <summary>
        /// Matches type names by prefix, case-insensitively: BINARY, VARBINARY and IMAGE are
        /// unsupported for every provider, and TIMESTAMP also for ASE. Because it is a prefix test,
        /// "binary(16)" counts too.
        /// </summary>
        public override bool IsUnsupportedExportType(string type)
        {
            if (Type == "ASE")
            {
                if (type.StartsWith("TIMESTAMP", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            // Note that "VARBINARY" is not covered by the BINARY prefix, so it is listed
            // separately.
            return type.StartsWith("BINARY", StringComparison.InvariantCultureIgnoreCase) ||
                   type.StartsWith("VARBINARY", StringComparison.InvariantCultureIgnoreCase) ||
                   type.StartsWith("IMAGE", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Checked by .NET type, only SqlBinary is rejected.
        /// </summary>
        public override bool IsUnsupportedExportType(Type type)
        {
            return (type == typeof(SqlBinary));
        }

        /// <summary>
        /// Import uses the same rules as export: TIMESTAMP for ASE, and BINARY, VARBINARY and IMAGE
        /// prefixes for all providers.
        /// </summary>
        public override bool IsUnsupportedImportType(string type)
        {
            if (Type == "ASE")
            {
                if (type.StartsWith("TIMESTAMP", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return type.StartsWith("BINARY", StringComparison.InvariantCultureIgnoreCase) ||
                   type.StartsWith("VARBINARY", StringComparison.InvariantCultureIgnoreCase) ||
                   type.StartsWith("IMAGE", StringComparison.InvariantCultureIgnoreCase);
        }

        public override bool IsUnsupportedImportType(Type type)
        {
            return (type == typeof(SqlBinary));
        }

        #region Literal Conversion

        /// <summary>
        /// Adds ASEToadDecimal to the base numeric types, so the import literal code writes it with
        /// a dot decimal mark.
        /// </summary>
        protected override bool IsNumericType(Type type)
        {
            return base.IsNumericType(type) || type == typeof(ASEToadDecimal);
        }

        /// <summary>
        /// A column counts as numeric only by its DataType, so ASE NUMERIC and DECIMAL columns
        /// typed ASEToadDecimal qualify.
        /// </summary>
        protected override bool IsNumericColumn(FastColumn column)
        {
            return IsNumericType(column.DataType);
        }

        /// <summary>
        /// Returns true with a null valueAsString for null values and SqlBinary, so callers write
        /// null; strings, chars, dates and times come back flagged as strings and bool becomes 1 or
        /// 0. Other types go to the base, whose result is passed through, and only that call uses
        /// useCurrentLocale.
        /// </summary>
        public override bool ValueToSQLLiteral(object value, out bool isString, out string valueAsString, bool useCurrentLocale = false)
        {
            isString = false;
            var nullable = value as INullable;
            if (value == null || (nullable != null && nullable.IsNull)
                || (value is DBNull))
            {
                valueAsString = null;
            }
            else if (value is string)
            {
                string s = (string)value;
                valueAsString = s;
                isString = true;
            }
            else if (value is char)
            {
                char c = (char)value;
                valueAsString = c.ToString();
                isString = true;
            }
            else if (value is SqlDateTime)
            {
                SqlDateTime dt = (SqlDateTime)value;
                // The universal sortable "u" pattern gives yyyy-MM-dd HH:mm:ss followed by Z;
                // trimming the Z leaves no zone marker, and the value itself is not shifted to
                // UTC.
                valueAsString = dt.Value.ToString("u").TrimEnd('z', 'Z');
                isString = true;
            }
            else if (value is TimeSpan)
            {
                TimeSpan dt = (TimeSpan)value;
                // TimeSpan text such as 13:05:07, or 1.02:00:00 beyond a day, is returned flagged
                // as a string so callers quote it.
                valueAsString = dt.ToString();
                isString = true;
            }
            else if (value is DateTime)
            {
                DateTime dt = (DateTime)value;
                valueAsString = dt.ToString("u").TrimEnd('z', 'Z');
                isString = true;
            }
            else if (value is bool)
            {
                bool b = (bool)value;
                // bool gets no string flag, so callers write 1 or 0 bare.
                valueAsString = b ? "1" : "0";
            }
            else if (value is SqlBinary)
            {
                // SqlBinary is reported like null, so binary values are imported as null.
                valueAsString = null;
            }
            else
            {
                // Numbers and any other types take the base conversion, which decides both the
                // text and whether it counts as a string.
                return base.ValueToSQLLiteral(value, out isString, out valueAsString, useCurrentLocale);
            }

            return true;
        }

        #endregion Literal Conversion

        #region Explain Plan

        /// <summary>
        /// Column definitions and metadata come from static members of SybaseExplain, so they are
        /// the same for every connection.
        /// </summary>
        public override string ExplainPlanColDefs
        {
            get
            {
                return SybaseExplain.ExplainPlanColDefs;
            }
        }

        public override string ExplainPlanMetaData
        {
            get
            {
                return SybaseExplain.ExplainPlanMetaData;
            }
        }

        /// <summary>
        /// Runs the explain for aSql on this connection and returns the XML now held in _explain,
        /// which ExplainPlan and SaveExplainPlan read until the next call.
        /// </summary>
        public override string GenerateExplainPlan(string aSql, string currentSchema, object[] parameters)
        {
            _explain.Explain(this, aSql, currentSchema, parameters);
            return _explain.DataSetAsExplainXML;
        }

        /// <summary>
        /// Writes an XML file whose root Save first holds the current connection's options XML,
        /// then Sql, Provider, MetaData and ColDefs as CDATA sections, and the last plan XML under
        /// XPLAN.
        /// </summary>
        public override void SaveExplainPlan(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Save");
            doc.AppendChild(root);

            // The options come from Global.CurrentConnection, not necessarily this instance; the
            // root is still empty at this point, so the elements appended afterwards follow the
            // options markup.
            if(Global.CurrentConnection != null && doc.DocumentElement != null)
                doc.DocumentElement.InnerXml = Global.CurrentConnection.ConnectOptions.Xml;

            XmlElement sql = doc.CreateElement("Sql");

            root.AppendChild(sql);
            XmlCDataSection sqlString = doc.CreateCDataSection(_explain.Sql);
            sql.AppendChild(sqlString);

            XmlElement provider = doc.CreateElement("Provider");

            root.AppendChild(provider);
            XmlCDataSection prov = doc.CreateCDataSection(Type);
            provider.AppendChild(prov);

            XmlElement meta = doc.CreateElement("MetaData");

            root.AppendChild(meta);
            XmlCDataSection metaData = doc.CreateCDataSection(ExplainPlanMetaData);
            meta.AppendChild(metaData);


            XmlElement coldef = doc.CreateElement("ColDefs");

            root.AppendChild(coldef);
            XmlCDataSection colDef = doc.CreateCDataSection(ExplainPlanColDefs);
            coldef.AppendChild(colDef);


            XmlElement exPlan = doc.CreateElement("XPLAN");
            // Parsing the plan into its own document means plan text that is not well-formed XML
            // throws here and no file is saved.
            XmlDocument plan = new XmlDocument();
            plan.InnerXml = _explain.DataSetAsExplainXML;
            exPlan.InnerXml = plan.OuterXml;
            root.AppendChild(exPlan);

            doc.Save(fileName);
        }

        /// <summary>
        /// Loading a saved plan is accepted and does nothing.
        /// </summary>
        public override void LoadExplainPlan(string plan)
        {
            return;
        }

        public override string ExplainPlan { get { return _explain.DataSetAsExplainXML; } }
        public override DataTable ExplainPlanDataSet { get { return _explain.RawDataTable; } }

        #endregion Explain Plan

        #region ODBC Drivers

        /// <summary>
        /// True when either the connection's own ODBC driver or the provider-wide default driver is
        /// installed with the same bitness as the process; the connection's driver is tried first.
        /// </summary>
        public override bool IsODBCDriverInstalled()
        {
            if (ConnectOptions.ExtraParameters.ContainsKey(ODBCDriverName))
            {
                if (IsODBCDriverInstalledSameBits(ConnectOptions.ExtraParameters[ODBCDriverName]))
                {
                    return true;
                }
            }
            if (!string.IsNullOrEmpty(SybaseProviderSettings.Instance.DefaultOdbcDriver))
            {
                if (IsODBCDriverInstalledSameBits(SybaseProviderSettings.Instance.DefaultOdbcDriver))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Dispatches on Type, case-insensitively: IQ and SQLAnywhere have their own builders and
        /// any other type is treated as ASE. Each builder chooses from the driver names the remote
        /// server lists and throws if none fits.
        /// </summary>
        public override string GetODBCStringForTeamServer(List<string> availableOdbcDrivers, ConnectMediator teamServerConMed, string schema, IncludePasswordEnum includePassword, out bool is64BitDriver)
        {
            is64BitDriver = false;
            if (Type.Equals("IQ", StringComparison.InvariantCultureIgnoreCase))
            {
                return GetTeamServerODBCStringSybaseIQ(availableOdbcDrivers, teamServerConMed, schema, includePassword, out is64BitDriver);
            }
            if (Type.Equals("SQLAnywhere", StringComparison.InvariantCultureIgnoreCase))
            {
                return GetTeamServerODBCStringSybaseAnywhere(availableOdbcDrivers, teamServerConMed, schema, includePassword, out is64BitDriver);
            }
            return GetTeamServerODBCStringSybaseASE(availableOdbcDrivers, teamServerConMed, schema, includePassword, out is64BitDriver);
        }

        /// <summary>
        /// Driver choice order: the connection's own driver name if listed with its stored 64-bit
        /// suffix, else the global default, else a name built from the application's full name,
        /// trying the process's own bitness first. The result is an "odbc:"-prefixed string with no
        /// user or password.
        /// </summary>
        private string GetTeamServerODBCStringSybaseIQ(List<string> availableOdbcDrivers, ConnectMediator teamServerConMed, string schema, IncludePasswordEnum includePassword, out bool is64BitDriver)
        {
            is64BitDriver = false;
            // Example: an application full name "Dev - X 1.0" gives "IQ (X 1.0)".
            string driverForCurrentBuild = string.Format("IQ ({0})", MapValidation.ApplicationFullName);
            driverForCurrentBuild = driverForCurrentBuild.Replace("Dev - ", string.Empty);
            bool custom = false;
            bool found = false;

            if (Global.UnitTesting)
            {
                driverForCurrentBuild = string.Format("IQ ({0})", Global.ApplicationTitle + " " + MapValidation.ApplicationShortVersion);
                driverForCurrentBuild = driverForCurrentBuild.Replace("Dev - ", string.Empty);
            }

            // The lookup key is the stored name plus the stored suffix text when present, and
            // is64BitDriver then follows whether that suffix entry exists.
            if (teamServerConMed.ExtraParameters.ContainsKey(SybaseODBCDriverName) && availableOdbcDrivers.Contains(teamServerConMed.ExtraParameters[SybaseODBCDriverName]
                + (teamServerConMed.ExtraParameters.ContainsKey(SybaseODBCDriver64BitSuffix) ? teamServerConMed.ExtraParameters[SybaseODBCDriver64BitSuffix] : string.Empty)))
            {
                is64BitDriver = teamServerConMed.ExtraParameters.ContainsKey(SybaseODBCDriver64BitSuffix);
                driverForCurrentBuild = teamServerConMed.ExtraParameters[SybaseODBCDriverName];
                custom = true;
                found = true;
            }
            else if (!string.IsNullOrEmpty(SybaseProviderSettings.Instance.DefaultOdbcDriver))
            {
                // The default driver is looked up with the text of IsDefaultODBC64Bit ("True")
                // appended when that flag is set, and with nothing appended otherwise.
                var tmpdefaultOdbcDrFullList = (SybaseProviderSettings.Instance.DefaultOdbcDriver
                                                + (SybaseProviderSettings.Instance.IsDefaultODBC64Bit ? SybaseProviderSettings.Instance.IsDefaultODBC64Bit.ToString() : string.Empty));

                if (availableOdbcDrivers.Contains(tmpdefaultOdbcDrFullList))
                {
                    is64BitDriver = SybaseProviderSettings.Instance.IsDefaultODBC64Bit;
                    driverForCurrentBuild = SybaseProviderSettings.Instance.DefaultOdbcDriver;
                    custom = true;
                    found = true;
                }
            }
            // When neither custom choice matched, the built name is tried with and without
            // SuffixFor64Bit, own bitness first: a 64-bit process checks name plus suffix, then
            // the plain name.
            if (!custom)
            {
                if (Environment.Is64BitProcess)
                {
                    if (availableOdbcDrivers.Contains(driverForCurrentBuild + SuffixFor64Bit))
                    {
                        is64BitDriver = true;
                        found = true;
                    }
                    else
                        if (availableOdbcDrivers.Contains(driverForCurrentBuild))
                    {
                        is64BitDriver = false;
                        found = true;
                    }
                }
                else
                {
                    if (availableOdbcDrivers.Contains(driverForCurrentBuild))
                    {
                        is64BitDriver = false;
                        found = true;
                    }
                    else
                        if (availableOdbcDrivers.Contains(driverForCurrentBuild + SuffixFor64Bit))
                    {
                        is64BitDriver = true;
                        found = true;
                    }
                }
            }
            // With no match an InformationException with a warning icon is thrown, unlike the
            // local GetODBCString builders, which return a message string.
            if (!found)
            {
                throw new InformationException(SystemIcons.Warning, Global.GetString("Sybase IQ ODBC driver is missing in the Toad Intelligence Central server. Please have an administrator install it."));
            }

            return BuildIQODBCString(driverForCurrentBuild, schema, includePassword, true);
        }

        /// <summary>
        /// Same selection order as the IQ variant, using "SQL Anywhere (...)" names; the string
        /// comes from BuildAnyWhereODBCString, which includes UID and a PWD entry even for the
        /// remote server.
        /// </summary>
        private string GetTeamServerODBCStringSybaseAnywhere(List<string> availableOdbcDrivers, ConnectMediator teamServerConMed, string schema, IncludePasswordEnum includePassword, out bool is64BitDriver)
        {
            string driverForCurrentBuild = string.Format("SQL Anywhere ({0})", MapValidation.ApplicationFullName);
            driverForCurrentBuild = driverForCurrentBuild.Replace("Dev - ", string.Empty);
            is64BitDriver = false;
            bool custom = false;
            bool found = false;

            if (Global.UnitTesting)
            {
                driverForCurrentBuild = string.Format("SQL Anywhere ({0})", Global.ApplicationTitle + " " + MapValidation.ApplicationShortVersion);
                driverForCurrentBuild = driverForCurrentBuild.Replace("Dev - ", string.Empty);
            }

            if (teamServerConMed.ExtraParameters.ContainsKey(SybaseODBCDriverName) && availableOdbcDrivers.Contains(teamServerConMed.ExtraParameters[SybaseODBCDriverName]
                + (teamServerConMed.ExtraParameters.ContainsKey(SybaseODBCDriver64BitSuffix) ? teamServerConMed.ExtraParameters[SybaseODBCDriver64BitSuffix] : string.Empty)))
            {
                is64BitDriver = teamServerConMed.ExtraParameters.ContainsKey(SybaseODBCDriver64BitSuffix);
                driverForCurrentBuild = teamServerConMed.ExtraParameters[SybaseODBCDriverName];
                custom = true;
                found = true;
            }
            else if (!string.IsNullOrEmpty(SybaseProviderSettings.Instance.DefaultOdbcDriver))
            {
                var tmpdefaultOdbcDrFullList = (SybaseProviderSettings.Instance.DefaultOdbcDriver
                                                + (SybaseProviderSettings.Instance.IsDefaultODBC64Bit ? SybaseProviderSettings.Instance.IsDefaultODBC64Bit.ToString() : string.Empty));

                if (availableOdbcDrivers.Contains(tmpdefaultOdbcDrFullList))
                {
                    is64BitDriver = SybaseProviderSettings.Instance.IsDefaultODBC64Bit;
                    driverForCurrentBuild = SybaseProviderSettings.Instance.DefaultOdbcDriver;
                    custom = true;
                    found = true;
                }
            }
            if (!custom)
            {
                if (Environment.Is64BitProcess)
                {
                    if (availableOdbcDrivers.Contains(driverForCurrentBuild + SuffixFor64Bit))
                    {
                        is64BitDriver = true;
                        found = true;
                    }
                    else
                        if (availableOdbcDrivers.Contains(driverForCurrentBuild))
                    {
                        is64BitDriver = false;
                        found = true;
                    }
                }
                else
                {
                    if (availableOdbcDrivers.Contains(driverForCurrentBuild))
                    {
                        is64BitDriver = false;
                        found = true;
                    }
                    else
                        if (availableOdbcDrivers.Contains(driverForCurrentBuild + SuffixFor64Bit))
                    {
                        is64BitDriver = true;
                        found = true;
                    }
                }
            }
            if (!found)
            {
                throw new InformationException(SystemIcons.Warning, Global.GetString("Sybase Anywhere ODBC driver is missing in the Toad Intelligence Central server. Please have an administrator install it."));
            }

            return BuildAnyWhereODBCString(driverForCurrentBuild, schema, includePassword, true);
        }

        /// <summary>
        /// Predicate for FindAll that keeps names containing "Adaptive Server Enterprise", compared
        /// case-sensitively.
        /// </summary>
        internal bool MatchSybaseDriver(string item)
        {
            return item.Contains("Adaptive Server Enterprise");
        }

        /// <summary>
        /// Like the IQ variant, but before the custom choices it auto-detects: when neither the
        /// built name nor its 64-bit form is listed, a listed name containing "Adaptive Server
        /// Enterprise" is taken, with any 64-bit suffix removed so the bitness checks can add it
        /// back.
        /// </summary>
        private string GetTeamServerODBCStringSybaseASE(List<string> availableOdbcDrivers, ConnectMediator teamServerConMed, string schema, IncludePasswordEnum includePassword, out bool is64BitDriver)
        {
            is64BitDriver = false;
            string driverForCurrentBuild = string.Format("Adaptive Server Enterprise ({0})", MapValidation.ApplicationFullName);
            driverForCurrentBuild = driverForCurrentBuild.Replace("Dev - ", string.Empty);
            bool custom = false;
            bool found = false;

            DebugLogging.Debug("GetTeamServerODBCStringSybaseASE", "Initial driver name: {0}", driverForCurrentBuild);

            if (Global.UnitTesting)
            {
                driverForCurrentBuild = string.Format("Adaptive Server Enterprise ({0})", Global.ApplicationTitle + " " + MapValidation.ApplicationShortVersion);
                driverForCurrentBuild = driverForCurrentBuild.Replace("Dev - ", string.Empty);
            }

            //Auto detect adaptive server driver
            if (!availableOdbcDrivers.Contains(driverForCurrentBuild) && !availableOdbcDrivers.Contains(driverForCurrentBuild + SuffixFor64Bit))
            {
                // FindAll returns a new list, so sorting it below leaves availableOdbcDrivers
                // unchanged.
                List<string> sybaseDrivers = availableOdbcDrivers.FindAll(new Predicate<string>(MatchSybaseDriver));
                if (sybaseDrivers.Count > 0)
                {
                    // The name sorting last is picked; of names ending "A" and "B", the "B" one
                    // wins.
                    sybaseDrivers.Sort();
                    driverForCurrentBuild = sybaseDrivers[sybaseDrivers.Count - 1];
                    if (driverForCurrentBuild.EndsWith(SuffixFor64Bit))
                    {
                        driverForCurrentBuild = driverForCurrentBuild.Substring(0, driverForCurrentBuild.Length - SuffixFor64Bit.Length).TrimEnd();
                    }

                }
            }

            // The connection's own driver and then the global default still override the
            // auto-detected name.
            if (teamServerConMed.ExtraParameters.ContainsKey(SybaseODBCDriverName) && availableOdbcDrivers.Contains(teamServerConMed.ExtraParameters[SybaseODBCDriverName]
                + (teamServerConMed.ExtraParameters.ContainsKey(SybaseODBCDriver64BitSuffix) ? teamServerConMed.ExtraParameters[SybaseODBCDriver64BitSuffix] : string.Empty)))
            {
                is64BitDriver = teamServerConMed.ExtraParameters.ContainsKey(SybaseODBCDriver64BitSuffix);
                driverForCurrentBuild = teamServerConMed.ExtraParameters[SybaseODBCDriverName];
                custom = true;
                found = true;
                DebugLogging.Debug("GetTeamServerODBCStringSybaseASE", "Form teamServerConMed: custom = true; is64BitDriver= {0} ; driver name= {1}", is64BitDriver, driverForCurrentBuild);
            }
            else if (!string.IsNullOrEmpty(SybaseProviderSettings.Instance.DefaultOdbcDriver))
            {
                var tmpdefaultOdbcDrFullList = (SybaseProviderSettings.Instance.DefaultOdbcDriver
                                                + (SybaseProviderSettings.Instance.IsDefaultODBC64Bit ? SybaseProviderSettings.Instance.IsDefaultODBC64Bit.ToString() : string.Empty));

                if (availableOdbcDrivers.Contains(tmpdefaultOdbcDrFullList))
                {
                    is64BitDriver = SybaseProviderSettings.Instance.IsDefaultODBC64Bit;
                    driverForCurrentBuild = SybaseProviderSettings.Instance.DefaultOdbcDriver;
                    custom = true;
                    found = true;
                    DebugLogging.Debug("GetTeamServerODBCStringSybaseASE", "From DefaultOdbcDriver: custom = true; is64BitDriver= {0} ; driver name= {1}", is64BitDriver, driverForCurrentBuild);
                }
            }
            if (!custom)
            {
                if (Environment.Is64BitProcess)
                {
                    if (availableOdbcDrivers.Contains(driverForCurrentBuild + SuffixFor64Bit))
                    {
                        is64BitDriver = true;
                        found = true;
                    }
                    else
                        if (availableOdbcDrivers.Contains(driverForCurrentBuild))
                    {
                        is64BitDriver = false;
                        found = true;
                    }
                    DebugLogging.Debug("GetTeamServerODBCStringSybaseASE", " Running as 64 bit app custom = false; is64BitDriver= {0} ; driver name= {1}", is64BitDriver, driverForCurrentBuild);
                }
                else
                {
                    if (availableOdbcDrivers.Contains(driverForCurrentBuild))
                    {

                        is64BitDriver = false;
                        found = true;
                    }
                    else if (availableOdbcDrivers.Contains(driverForCurrentBuild + SuffixFor64Bit))
                    {
                        is64BitDriver = true;
                        found = true;
                    }
                    DebugLogging.Debug("GetTeamServerODBCStringSybaseASE", " Running as 32 bit app custom = false; is64BitDriver= {0} ; driver name= {1}", is64BitDriver, driverForCurrentBuild);
                }
            }
            if (!found)
            {
                throw new InformationException(SystemIcons.Warning, Global.GetString("Sybase ASE ODBC driver is missing in the Toad Intelligence Central server. Please have an administrator install it."));
            }

            return BuildASEODBCString(driverForCurrentBuild, schema, includePassword, true);
        }
        /// <summary>
        /// Local-machine counterpart of the remote builder; when no usable driver exists it returns
        /// a readable "NOT installed" message string instead of throwing.
        /// </summary>
        public override string GetODBCString(string schema, IncludePasswordEnum includePassword, out bool is64BitDriver)
        {
            if (Type.Equals("IQ", StringComparison.InvariantCultureIgnoreCase))
            {
                return GetODBCStringSybaseIQ(schema, includePassword, out is64BitDriver);
            }
            if (Type.Equals("SQLAnywhere", StringComparison.InvariantCultureIgnoreCase))
            {
                return GetODBCStringSybaseAnywhere(schema, includePassword, out is64BitDriver);
            }
            return GetODBCStringSybaseASE(schema, includePassword, out is64BitDriver);
        }

        /// <summary>
        /// Tries in order: the connection's own driver if installed at the bitness it records, the
        /// global default at its recorded bitness, a driver named after this build at the process's
        /// bitness, then the fixed fallback name. is64BitDriver starts as the process bitness and
        /// only the first two choices overwrite it.
        /// </summary>
        private string GetODBCStringSybaseIQ(string schema, IncludePasswordEnum includePassword, out bool is64BitDriver)
        {
            string driver = "IQ 12 (TDA)";

            string driverForCurrentBuild = string.Format("IQ ({0})", MapValidation.ApplicationFullName);
            driverForCurrentBuild = driverForCurrentBuild.Replace("Dev - ", string.Empty);
            is64BitDriver = Environment.Is64BitProcess;

            if (Global.UnitTesting)
            {
                driverForCurrentBuild = string.Format("IQ ({0})", Global.ApplicationTitle + " " + MapValidation.ApplicationShortVersion);
                driverForCurrentBuild = driverForCurrentBuild.Replace("Dev - ", string.Empty);
            }

            // A non-empty 64-bit suffix entry on the connection decides whether the 64-bit or
            // 32-bit installation check is made for its driver.
            if (ConnectOptions.ExtraParameters.ContainsKey(ODBCDriverName) && (ConnectOptions.ExtraParameters.ContainsKey(ODBCDriver64BitSuffix) && !string.IsNullOrEmpty(ConnectOptions.ExtraParameters[ODBCDriver64BitSuffix])
                ? Is64bitODBCDriverInstalled(ConnectOptions.ExtraParameters[ODBCDriverName]) : Is32bitODBCDriverInstalled(ConnectOptions.ExtraParameters[ODBCDriverName])))
            {
                driver = ConnectOptions.ExtraParameters[ODBCDriverName];
                is64BitDriver = ConnectOptions.ExtraParameters.ContainsKey(ODBCDriver64BitSuffix) && !string.IsNullOrEmpty(ConnectOptions.ExtraParameters[ODBCDriver64BitSuffix]);
            }
            else if (!string.IsNullOrEmpty(SybaseProviderSettings.Instance.DefaultOdbcDriver)
                     && (SybaseProviderSettings.Instance.IsDefaultODBC64Bit ? Is64bitODBCDriverInstalled(SybaseProviderSettings.Instance.DefaultOdbcDriver)
                                                                            : Is32bitODBCDriverInstalled(SybaseProviderSettings.Instance.DefaultOdbcDriver)))
            {
                driver = SybaseProviderSettings.Instance.DefaultOdbcDriver;
                is64BitDriver = SybaseProviderSettings.Instance.IsDefaultODBC64Bit;
            }
            else if (IsODBCDriverInstalledSameBits(driverForCurrentBuild))
            {
                // The build-named driver is accepted only at the process's own bitness.
                driver = driverForCurrentBuild;
            }
            else if (!IsODBCDriverInstalledSameBits(driver))
            {
                // In unit tests and batch mode no prompt is shown, so driver keeps the fallback
                // name and the check below decides the result.
                if (!Global.UnitTesting && !Global.BatchMode)
                {
                    driver = SelectODBCDriver();
                }
            }

            // A driver picked by the user is accepted only if installed at the process's bitness;
            // otherwise the message string is returned.
            if (IsODBCDriverInstalledSameBits(driver))
            {
                return BuildIQODBCString(driver, schema, includePassword, false);
            }

            return Global.GetString("- IQ ODBC Driver NOT installed -");
        }

        /// <summary>
        /// Replaces every PWD=...; value with *** before logging, case-insensitively; every builder
        /// here ends its PWD entry with a semicolon, so each one matches.
        /// </summary>
        private static string MaskPassword(string odbcString)
        {
            return Regex.Replace(odbcString, "PWD=[^;]*;", "PWD=***;", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Assembles key=value pairs each ending in ';'. Remote strings start with "odbc:" and
        /// leave out UID and PWD; local strings add UID and, depending on includePassword, the
        /// decrypted password or a literal PWD={0}; placeholder.
        /// </summary>
        private string BuildIQODBCString(string driver, string schema, IncludePasswordEnum includePassword, bool forTeamServer)
        {
            StringBuilder odbcString = new StringBuilder();
            if (forTeamServer)
            {
                odbcString.Append("odbc:");
            }
            // The driver name is wrapped in braces, giving for example DRIVER={IQ 12 (TDA)};.
            odbcString.Append(string.Format("DRIVER={{{0}}};", driver));

            if (!forTeamServer)
            {
                odbcString.Append(string.Format("UID={0};", ConnectOptions.UserName));
                if (includePassword == IncludePasswordEnum.Include)
                {
                    odbcString.Append(string.Format("PWD={0};", Encryption.Decrypt(ConnectOptions.Password)));
                }
                else if (includePassword == IncludePasswordEnum.PasswordPlaceholder)
                {
                    odbcString.Append("PWD={0};");
                }
            }
            SybaseConnectMediator connInf = (SybaseConnectMediator)ConnectOptions;

            // A ';' is appended after the SIMPLE encryption keyword, so the next key stays
            // separate.
            odbcString.Append(string.Format("LINKS=TCPIP(HOST={0};PORT={1};DOBROADCAST={2});", connInf.Server, connInf.Port, connInf.BroadcastOption.ToString()));

            // None adds nothing, Simple adds ENCRYPTION=SIMPLE;, and TLS adds an entry carrying
            // the FIPS flag and certificate path.
            switch (connInf.ConnectionEncryption)
            {
                case SybaseConnectMediator.ConnectionEncryptionOptions.None:

                    break;
                case SybaseConnectMediator.ConnectionEncryptionOptions.Simple:

                    odbcString.Append(("ENCRYPTION=SIMPLE;"));

                    break;
                case SybaseConnectMediator.ConnectionEncryptionOptions.TLS:

                    odbcString.Append(string.Format("ENCRYPTION=TLS(FIPS={0};TRUSTED_CERTIFICATE={1};);", connInf.Fips, connInf.SSLCertificatePath));

                    break;
            }

            // ServerName comes from the mediator's Engine, and CHARSET is added in lower case only
            // when set.
            odbcString.Append(string.Format("ServerName={0};", ((SybaseConnectMediator)ConnectOptions).Engine));
            if (!string.IsNullOrEmpty(((SybaseConnectMediator)ConnectOptions).CharSet))
            {
                odbcString.Append(string.Format("CHARSET={0};", ((SybaseConnectMediator)ConnectOptions).CharSet.ToLowerInvariant()));
            }
            // An empty schema or "<default>" omits DBN.
            if (!string.IsNullOrEmpty(schema) && schema != "<default>")
            {
                odbcString.Append(string.Format("DBN={0};", schema));
            }

            // With the placeholder option the string is wrapped as {{Odbc("...,password")}} with
            // the stored, still-encrypted password value after the comma, and the debug log below
            // is skipped.
            if (includePassword == IncludePasswordEnum.PasswordPlaceholder)
            {
                // For popup that gets the actual password from the user
                return "{{Odbc(\"" + odbcString + "," + ConnectOptions.Password + "\")}}";
            }

            DebugLogging.Debug("ODBCSTRING", "IQ ODBC string: {0}", MaskPassword(odbcString.ToString()));
            return odbcString.ToString();
        }

        /// <summary>
        /// Unlike the IQ builder, UID is always included, even for the remote server, Exclude
        /// writes PWD=XXX;, the driver name is not braced, and HOST and PORT are separate keys.
        /// </summary>
        private string BuildAnyWhereODBCString(string driver, string schema, IncludePasswordEnum includePassword, bool forTeamServer)
        {
            StringBuilder odbcString = new StringBuilder();
            if (forTeamServer)
            {
                odbcString.Append("odbc:");
            }
            // The driver name goes in without braces.
            odbcString.Append(string.Format("DRIVER={0};", driver));
            odbcString.Append(string.Format("UID={0};", ConnectOptions.UserName));
            if (includePassword == IncludePasswordEnum.Include)
            {
                odbcString.Append(string.Format("PWD={0};", Encryption.Decrypt(ConnectOptions.Password)));
            }
            else if (includePassword == IncludePasswordEnum.PasswordPlaceholder)
            {
                odbcString.Append("PWD={0};");
            }
            else if (includePassword == IncludePasswordEnum.Exclude)
            {
                // Exclude writes a fixed dummy password entry rather than omitting the key.
                odbcString.Append("PWD=XXX;");
            }

            SybaseConnectMediator connInf = (SybaseConnectMediator)ConnectOptions;

            odbcString.Append(string.Format("ServerName={0};", connInf.Engine));
            odbcString.Append(string.Format("HOST={0};", connInf.Server));
            odbcString.Append(string.Format("PORT={0};", connInf.Port));

            switch (connInf.ConnectionEncryption)
            {
                case SybaseConnectMediator.ConnectionEncryptionOptions.None:

                    break;
                case SybaseConnectMediator.ConnectionEncryptionOptions.Simple:

                    odbcString.Append("ENCRYPTION=SIMPLE;");

                    break;
                case SybaseConnectMediator.ConnectionEncryptionOptions.TLS:

                    odbcString.Append(string.Format("ENCRYPTION=TLS(FIPS={0};TRUSTED_CERTIFICATE={1};);", connInf.Fips, connInf.SSLCertificatePath));

                    break;
            }

            if (!string.IsNullOrEmpty(schema) && schema != "<default>")
            {
                odbcString.Append(string.Format("DBN={0};", schema));
            }

            if (includePassword == IncludePasswordEnum.PasswordPlaceholder)
            {
                // For popup that gets the actual password from the user
                return "{{Odbc(\"" + odbcString + "," + ConnectOptions.Password + "\")}}";
            }

            DebugLogging.Debug("ODBCSTRING", "AnyWhere ODBC string: {0}", MaskPassword(odbcString.ToString()));
            return odbcString.ToString();
        }

        /// <summary>
        /// Builds the ASE string with a fixed UTF-8 client charset, codepage type, quoted
        /// identifiers on and the application's long name, plus optional charset, SSL, password,
        /// database and language entries.
        /// </summary>
        private string BuildASEODBCString(string driver, string schema, IncludePasswordEnum includePassword, bool forTeamServer)
        {
            StringBuilder odbcString = new StringBuilder();
            if (forTeamServer)
            {
                odbcString.Append("odbc:");
            }
            odbcString.Append(string.Format("DRIVER={0};", driver));
            odbcString.Append(string.Format("UID={0};", ConnectOptions.UserName));
            odbcString.Append(string.Format("SERVER={0};", ((SybaseConnectMediator)ConnectOptions).Server));
            odbcString.Append(string.Format("PORT={0};", ((SybaseConnectMediator)ConnectOptions).Port));
            if (!string.IsNullOrEmpty(((SybaseConnectMediator)ConnectOptions).CharSet))
            {
                odbcString.Append(string.Format("CHARSET={0};", ((SybaseConnectMediator)ConnectOptions).CharSet.ToLowerInvariant()));
            }
            // These three keys are written for every ASE string, whatever the connection options.
            odbcString.Append("CLIENTCHARSET=utf8;");
            odbcString.Append("CODEPAGETYPE=Other;");
            odbcString.Append("QuotedIdentifier=1;");
            odbcString.Append(string.Format("APP={0};", MapValidation.ApplicationLongName));
            if (((SybaseConnectMediator)ConnectOptions).EnableSSL)
            {
                odbcString.Append("Encryption = ssl;");
            }
            odbcString.Append(string.Format("IgnoreErrorsIfRSPending={0};", ((SybaseConnectMediator)ConnectOptions).IgnoreErrors));
            if (includePassword == IncludePasswordEnum.Include)
            {
                odbcString.Append(string.Format("PWD={0};", Encryption.Decrypt(ConnectOptions.Password)));
            }
            else if (includePassword == IncludePasswordEnum.PasswordPlaceholder)
            {
                odbcString.Append("PWD={0};");
            }
            if (!string.IsNullOrEmpty(schema))
            {
                odbcString.Append(string.Format("DB={0};", schema));
            }
            if (!string.IsNullOrEmpty(((SybaseConnectMediator)ConnectOptions).Language))
            {
                odbcString.Append(string.Format("Language={0};", ((SybaseConnectMediator)ConnectOptions).Language));
            }

            if (includePassword == IncludePasswordEnum.PasswordPlaceholder)
            {
                // For popup that gets the actual password from the user
                return "{{Odbc(\"" + odbcString + "," + ConnectOptions.Password + "\")}}";
            }
            // EncryptPassword=1 is reachable only on the non-placeholder path, after the early
            // return above.
            if (((SybaseConnectMediator)ConnectOptions).EnableEncryptionPassword)
            {
                odbcString.Append("EncryptPassword=1;");
            }
            DebugLogging.Debug("ODBCSTRING", "ASE ODBC string: {0}", MaskPassword(odbcString.ToString()));
            return odbcString.ToString();
        }

        /// <summary>
        /// Same choice order as the IQ builder, with "SQL Anywhere" names and the fixed fallback
        /// "SQL Anywhere 12 (TDA)".
        /// </summary>
        private string GetODBCStringSybaseAnywhere(string schema, IncludePasswordEnum includePassword, out bool is64BitDriver)
        {
            string driver = "SQL Anywhere 12 (TDA)";

            // Outside unit tests the "Dev - " text is left in this name.
            string driverForCurrentBuild = string.Format("SQL Anywhere ({0})", MapValidation.ApplicationFullName);
            is64BitDriver = Environment.Is64BitProcess;

            if (Global.UnitTesting)
            {
                driverForCurrentBuild = string.Format("SQL Anywhere ({0})", Global.ApplicationTitle + " " + MapValidation.ApplicationShortVersion);
                driverForCurrentBuild = driverForCurrentBuild.Replace("Dev - ", string.Empty);
            }

            if (ConnectOptions.ExtraParameters.ContainsKey(ODBCDriverName) && (ConnectOptions.ExtraParameters.ContainsKey(ODBCDriver64BitSuffix) && !string.IsNullOrEmpty(ConnectOptions.ExtraParameters[ODBCDriver64BitSuffix])
                ? Is64bitODBCDriverInstalled(ConnectOptions.ExtraParameters[ODBCDriverName]) : Is32bitODBCDriverInstalled(ConnectOptions.ExtraParameters[ODBCDriverName])))
            {
                driver = ConnectOptions.ExtraParameters[ODBCDriverName];
                is64BitDriver = ConnectOptions.ExtraParameters.ContainsKey(ODBCDriver64BitSuffix) && !string.IsNullOrEmpty(ConnectOptions.ExtraParameters[ODBCDriver64BitSuffix]);
            }
            else if (!string.IsNullOrEmpty(SybaseProviderSettings.Instance.DefaultOdbcDriver)
                     && (SybaseProviderSettings.Instance.IsDefaultODBC64Bit ? Is64bitODBCDriverInstalled(SybaseProviderSettings.Instance.DefaultOdbcDriver)
                                                                            : Is32bitODBCDriverInstalled(SybaseProviderSettings.Instance.DefaultOdbcDriver)))
            {
                driver = SybaseProviderSettings.Instance.DefaultOdbcDriver;
                is64BitDriver = SybaseProviderSettings.Instance.IsDefaultODBC64Bit;
            }
            else if (IsODBCDriverInstalledSameBits(driverForCurrentBuild))
            {
                driver = driverForCurrentBuild;
            }
            else if (!IsODBCDriverInstalledSameBits(driver))
            {
                if (!Global.UnitTesting && !Global.BatchMode)
                {
                    driver = SelectODBCDriver();
                }
            }

            if (IsODBCDriverInstalledSameBits(driver))
            {
                return BuildAnyWhereODBCString(driver, schema, includePassword, false);
            }

            return Global.GetString("- SQL Anywhere ODBC Driver NOT installed -");
        }

        /// <summary>
        /// Starts from a driver named after this build and replaces it with the connection's own or
        /// the global default driver when installed at their recorded bitness; in unit tests the
        /// name uses the short version instead. Each step is echoed to the console.
        /// </summary>
        private string GetODBCStringSybaseASE(string schema, IncludePasswordEnum includePassword, out bool is64BitDriver)
        {
            string driver = string.Format("Adaptive Server Enterprise ({0})", MapValidation.ApplicationFullName);
            is64BitDriver = Environment.Is64BitProcess;

            Console.WriteLine("ASE Driver search: Looking for " + driver);

            if (ConnectOptions.ExtraParameters.ContainsKey(ODBCDriverName) && (ConnectOptions.ExtraParameters.ContainsKey(ODBCDriver64BitSuffix) && !string.IsNullOrEmpty(ConnectOptions.ExtraParameters[ODBCDriver64BitSuffix])
                ? Is64bitODBCDriverInstalled(ConnectOptions.ExtraParameters[ODBCDriverName]) : Is32bitODBCDriverInstalled(ConnectOptions.ExtraParameters[ODBCDriverName])))
            {
                driver = ConnectOptions.ExtraParameters[ODBCDriverName];
                is64BitDriver = ConnectOptions.ExtraParameters.ContainsKey(ODBCDriver64BitSuffix) && !string.IsNullOrEmpty(ConnectOptions.ExtraParameters[ODBCDriver64BitSuffix]);

                Console.WriteLine("ASE Driver search: Connection override; Looking for " + driver);
            }
            else if (!string.IsNullOrEmpty(SybaseProviderSettings.Instance.DefaultOdbcDriver)
                     && (SybaseProviderSettings.Instance.IsDefaultODBC64Bit ? Is64bitODBCDriverInstalled(SybaseProviderSettings.Instance.DefaultOdbcDriver)
                                                                            : Is32bitODBCDriverInstalled(SybaseProviderSettings.Instance.DefaultOdbcDriver)))
            {
                driver = SybaseProviderSettings.Instance.DefaultOdbcDriver;
                is64BitDriver = SybaseProviderSettings.Instance.IsDefaultODBC64Bit;

                Console.WriteLine("ASE Driver search: Options override; Looking for " + driver);
            }
            else if (Global.UnitTesting)
            {
                driver = string.Format("Adaptive Server Enterprise ({0})", Global.ApplicationTitle + " " + MapValidation.ApplicationShortVersion);
                driver = driver.Replace("Dev - ", string.Empty);
            }

            // Outside tests and batch mode a missing driver prompts the user to choose one.
            if (!IsODBCDriverInstalledSameBits(driver) && !Global.UnitTesting && !Global.BatchMode)
            {
                Console.WriteLine("ASE Driver search: " + driver + " not installed; prompting user" );
                driver = SelectODBCDriver();
            }

            if (IsODBCDriverInstalledSameBits(driver))
            {
                Console.WriteLine("ASE Driver search: " + driver + " installed; Making ODBC string");
                return BuildASEODBCString(driver, schema, includePassword, false);
            }
            Console.WriteLine("ASE Driver search: " + driver + " not found; failing");
            return Global.GetString("- ASE ODBC Driver NOT installed -");
        }

        #endregion ODBC Drivers

        /// <summary>
        /// Password changes are offered for every provider.
        /// </summary>
        public override bool CanChangePassword
        {
            get { return true; }
        }

        /// <summary>
        /// Prompts with the current decrypted password filled in; a cancelled prompt (null) returns
        /// false. On success the driver's static ChangePassword updates the server, the mediator
        /// stores the new password and ConnectString is rebuilt so later connections use it; driver
        /// errors are rethrown as DatabaseException.
        /// </summary>
        public override bool ChangePassword()
        {
            bool changed = false;
            string newPassword = PasswordInputForm.ShowPassword(Global.ApplicationTitle, Global.GetString("Please enter a new password."), Encryption.Decrypt(ConnectOptions.Password));
            if (newPassword != null)
            {
                if (Provider is SybaseProvider)
                {
                    try
                    {
                        // The change uses the old ConnectString, which must still hold the current
                        // password.
                        AseConnection.ChangePassword(ConnectString, newPassword);

                        var tmp = (SybaseConnectMediator)ConnectOptions;
                        tmp.Password = newPassword;
                        // ConnectString is rebuilt from the updated mediator; connections already
                        // open keep their old strings.
                        ConnectString = Provider.ConnectString(tmp);

                        changed = true;
                    }
                    catch (AseException ex)
                    {
                        throw new DatabaseException(string.Empty, this, ex);
                    }
                }
                else if (Provider is IQProvider || Provider is SQLAnywhereProvider)
                {
                    try
                    {
                        SAConnection.ChangePassword(ConnectString, newPassword);

                        var tmp = (SybaseConnectMediator)ConnectOptions;
                        tmp.Password = newPassword;
                        ConnectString = Provider.ConnectString(tmp);

                        changed = true;
                    }
                    catch (SAException ex)
                    {
                        throw new DatabaseException(string.Empty, this, ex);
                    }
                }
            }
            return changed;
        }

        private ConnectionCapabilities _capabilities;
        public override ConnectionCapabilities Capabilities
        {
            get
            {
                // Built on first read and cached, so DefaultReadOnly() is evaluated only once per
                // connection object.
                return _capabilities ?? (_capabilities = new ConnectionCapabilities(
                    true,    //can handle non-negative decimal scale values
                    false,    //does not support schemas
                    Provider is IQProvider ? true : false, //supports spatial data types
                    true,    //supports getting raw MetaData from scripts deleting internal statement data
                    Provider is IQProvider || Provider is SQLAnywhereProvider ? true : false,    //StartsTransaction on reads
                    false,   //commit and rollback are schema-specific
                    true,    //user can create a new schema
                    false,   //cannot use schema and server --this references an in-script operation: USE <schema>
                    true,    //can manually import data
                    true,   //supports getting a next result in a datareader after the proper number have been read (example: print suppress doesn't work)
                    false,   //cannot get table list with TOP N only option
                                                     !(Provider is IQProvider) && !(Provider is SQLAnywhereProvider) ? true : false,    //supports scripts with only comments and no real code
                                                                                                                                       DefaultReadOnly(),    //read only connections
                    false,   //does not support exclusive connections
                    false,   //does not support getting SPID
                    false,   //does not support privileges
                    System.Data.CommandBehavior.SchemaOnly,    //command behavior for reading metadata from a query
                    CommandBehavior.SchemaOnly,    //command behavior for querying database structure
                    false,    //does not use method NewConnection
                    false)   //does not support auto-generated detail filter(page-break) scripts
                );
            }
        }

        /// <summary>
        /// IQ and SQL Anywhere use a colon prefix and ASE an at sign; ParameterName builds names
        /// with it.
        /// </summary>
        public override string ParameterMarker
        {
            get
            {
                if (Provider is IQProvider || Provider is SQLAnywhereProvider)  //This is SQAnywhere connection
                {
                    return ":";
                }
                else
                {
                    return "@";
                }
            }
        }

        public override string ParameterName(string fieldName)
        {
            if (Provider is SybaseProvider)  // This is ASE (sybase) connection
            {
                if (fieldName.IndexOfAny(new char[] { ':', '?', '@' }) == 0)
                {
                    return ParameterMarker + fieldName.Substring(1);
                }
                else
                {
                    return ParameterMarker + fieldName;
                }
            }
            else // This is SQAnywhere connection
            {
                // For IQ and SQL Anywhere a name already starting with one of those characters is
                // kept unchanged, so "@id" stays "@id", while "id" becomes ":id".
                if (fieldName.IndexOfAny(new char[] { ':', '?', '@' }) != 0)
                {
                    return ParameterMarker + fieldName;
                }
                else
                {
                    return fieldName;
                }
            }
        }

        protected override object BeginTransaction(IDbConnection connection)
        {
            if (Provider is SybaseProvider)
            {
                return true;
            }
            return base.BeginTransaction(connection);
        }

        public override bool HasExistingTransaction(IDbConnection connection)
        {
            if (base.HasExistingTransaction(connection))
            {
                if (Provider is SybaseProvider)
                {
                    object syncObj = SyncObject(connection);
                    // Waits up to 100 ms for the connection's sync object; @lock records whether
                    // the finally block must exit the monitor.
                    bool @lock = Monitor.TryEnter(syncObj, 100);

                    try
                    {
                        // The state check comes before the blocking Enter, so a connection that is
                        // not open returns without waiting on a busy lock.
                        if (connection.State != ConnectionState.Open)
                        {
                            return false;
                        }
                        if (!@lock)
                        {
                            Monitor.Enter(syncObj);
                            @lock = true;
                        }
                        using (IDbCommand command = connection.CreateCommand())
                        {
                            // A positive count means a transaction is open; zero means none.
                            command.CommandText = "SELECT @@TRANCOUNT";
                            using (IDataReader reader = command.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    return reader.GetInt32(0) > 0;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        if (@lock)
                        {
                            // Release
                            Monitor.Exit(syncObj);
                        }
                    }
                }
                // Providers other than ASE, and ASE checks that could not decide, report the base
                // answer.
                return true;
            }
            return false;
        }

        protected override void CommitTransaction(IDbConnection connection, object transaction, bool explicitOrigin)
        {
            if (Provider is SybaseProvider)
            {
                bool doRealCommit = true;
                if (!explicitOrigin)
                {
                    // The dictionary entry overrides the live setting; it holds the value applied
                    // by SetupImplicitTransaction, which can differ from a later AutoCommitEnabled
                    // change until the connection is next ensured open.
                    doRealCommit = !AutoCommitEnabled(connection);
                    // ReSharper disable once UnusedVariable
                    lock (_implicitTransactions)
                    {
                        // Reads the dictionary under its own lock, matching every other access to
                        // it.
                        if (_implicitTransactions.ContainsKey(connection))
                        {
                            doRealCommit = !_implicitTransactions[connection];
                        }
                    }
                }
                else
                {
                    // explicitOrigin is true on this branch, so the commit is always sent.
                    doRealCommit = explicitOrigin;
                }
                if (doRealCommit)
                {
                    // Only commit if we cause an implicit transaction to exist
                    object syncObj = SyncObject(connection);
                    Lock.Acquire(syncObj);
                    try
                    {
                        using (IDbCommand command = connection.CreateCommand())
                        {
                            command.CommandText = "IF @@TRANCOUNT > 0 COMMIT";
                            command.ExecuteNonQuery();
                        }
                    }
                    finally
                    {
                        Lock.Release(syncObj);
                    }
                }
            }
            else
            {
                base.CommitTransaction(connection, transaction, explicitOrigin);
            }
        }

        /// <summary>
        /// Mirrors CommitTransaction with ROLLBACK, and also skips the statement when the
        /// connection is closed.
        /// </summary>
        protected override void RollbackTransaction(IDbConnection connection, object transaction, bool explicitOrigin)
        {
            if (Provider is SybaseProvider)
            {
                bool doRealRollback = true;
                if (!explicitOrigin)
                {
                    doRealRollback = !AutoCommitEnabled(connection);
                    // ReSharper disable once UnusedVariable
                    lock (_implicitTransactions)
                    {
                        if (_implicitTransactions.ContainsKey(connection))
                        {
                            doRealRollback = !_implicitTransactions[connection];
                        }
                    }
                }
                else
                {
                    doRealRollback = explicitOrigin;
                }
                // A closed connection is skipped so no command is run on it.
                if (doRealRollback && connection.State != ConnectionState.Closed)
                {
                    // Only rollback if we cause an implicit transaction to exist
                    object syncObj = SyncObject(connection);
                    Lock.Acquire(syncObj);
                    try
                    {
                        using (IDbCommand command = connection.CreateCommand())
                        {
                            command.CommandText = "IF @@TRANCOUNT > 0 ROLLBACK";
                            command.ExecuteNonQuery();
                        }
                    }
                    finally
                    {
                        Lock.Release(syncObj);
                    }
                }
            }
            else
            {
                base.RollbackTransaction(connection, transaction, explicitOrigin);
            }
        }

        /// <summary>
        /// Each time a connection is ensured open, the ASE chained-mode setting is synchronised
        /// with the current auto-commit flag.
        /// </summary>
        protected override void EnsureOpenConnection(IDbConnection connection, bool transaction)
        {
            base.EnsureOpenConnection(connection, transaction);
            SetupImplicitTransaction(connection);
        }

        /// <summary>
        /// Acts only for ASE and only when the auto-commit flag differs from the value recorded for
        /// the connection, or none is recorded, so repeated calls cost just a dictionary check. It
        /// then turns chained mode off after committing open work when auto-commit is on or for the
        /// foreground connection, and on otherwise.
        /// </summary>
        private void SetupImplicitTransaction(IDbConnection connection)
        {
            if (Provider is SybaseProvider)
            {
                bool autoCommit = AutoCommitEnabled(connection);
                bool changed = false;
                // ReSharper disable once LockThis
                lock (_implicitTransactions)
                {
                    // The record is updated under the dictionary lock before the server is told,
                    // so concurrent calls send the statement only once per change.
                    if (!_implicitTransactions.ContainsKey(connection) || _implicitTransactions[connection] != autoCommit)
                    {
                        _implicitTransactions[connection] = autoCommit;
                        changed = true;
                    }
                }
                if (changed)
                {
                    lock (SyncObject(connection))
                    {
                        using (IDbCommand command = connection.CreateCommand())
                        {
                            // Example: auto-commit off on a background connection sends SET
                            // CHAINED ON unless @@TRANCHAINED is already set; the foreground
                            // connection always gets chained mode off, with a commit when
                            // @@TRANCOUNT is positive. AutoCommitEnabled is read again here rather
                            // than reusing autoCommit.
                            command.CommandText = AutoCommitEnabled(connection) || connection.Equals(_foregroundConnection) ? "IF @@TRANCOUNT > 0 BEGIN COMMIT END SET CHAINED OFF " : "IF @@TRANCHAINED = 0 BEGIN SET CHAINED ON END";
                            command.CommandTimeout = Global.Settings.CommandTimeout;
                            command.ExecuteNonQuery();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records the foreground connection, which CreateConnection and SetupImplicitTransaction
        /// compare against, and for ASE servers newer than 11.9.2 runs set lock wait 1 while
        /// holding the connection's lock.
        /// </summary>
        protected override void SetupForegroundConnection(IDbConnection connection)
        {
            _foregroundConnection = connection;
            if (connection is AseConnection)
            {
                object syncObj = SyncObject(connection);
                Lock.Acquire(syncObj);
                try
                {
                    AseConnection aseConn = (AseConnection)connection;
                    DatabaseVersion version;
                    try
                    {
                        // An unparsable ServerVersion falls back to 11.0.0, which is not above
                        // 11.9.2, so the statement is skipped.
                        version = new DatabaseVersion(aseConn.ServerVersion);
                    }
                    catch (Exception)
                    {
                        version = new DatabaseVersion(11, 0, 0);
                    }
                    if (version > new DatabaseVersion(11, 9, 2))
                    {
                        using (AseCommand command = new AseCommand("set lock wait 1", aseConn))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                }
                finally
                {
                    Lock.Release(syncObj);
                }
            }
        }

        /// <summary>
        /// For ASE, ChangeDatabase to the current database is issued before closing, with any
        /// failure ignored; the base then closes with the requested behaviour.
        /// </summary>
        protected override void CloseConnection(IDbConnection connection, EnumDbConnectionCloseBehaviour enumDbConnectionCloseBehaviour = EnumDbConnectionCloseBehaviour.Close)
        {
            if (connection is AseConnection)
            {
                try
                {
                    connection.ChangeDatabase(connection.Database);
                }
                catch
                {
                }
            }
            base.CloseConnection(connection, enumDbConnectionCloseBehaviour);
        }

        /// <summary>
        /// A new TypeListTrl is created on every read.
        /// </summary>
        public override ITrl TypeTrl
        {
            get
            {
                return new TypeListTrl(TypeTrlPath, this);
            }
        }

        /// <summary>
        /// Returns a new SA or ASE database-list TRL object on every read, chosen by provider.
        /// </summary>
        public override ITrl SchemaTrl
        {
            get
            {
                if (Provider is IQProvider || Provider is SQLAnywhereProvider)    //It's SQLAnywhere
                    return new Trl.SA.Database.DatabaseListTrl(this);
                else
                    return new Trl.ASE.Database.DatabaseListTrl(this); //It's Sybase
            }
        }


        /// <summary>
        /// Last number handed out by CreateConnection; numbers start at 1 per instance.
        /// </summary>
        private int _idSeed;

        /// <summary>
        /// Numbers each driver connection this instance created; ConnectionIdentifier reads it and
        /// conn_SAInfoMessage uses it to find an SA connection. Entries are added under a lock on
        /// the dictionary.
        /// </summary>
        private readonly Dictionary<IDbConnection, int> _connectionID = new Dictionary<IDbConnection, int>();

        /// <summary>
        /// Builds a new parser shell on every read, choosing the Anywhere9 grammar for IQ and SQL
        /// Anywhere and the Sybase grammar otherwise, and applying the batch terminator and editor
        /// parameter settings.
        /// </summary>
        public override IParser Parser
        {
            get
            {
                QP5.Shell.Init();
                ParserShell.SetQp5SystemMessage();
                QP5.Shell qpShell;
                if (Provider is IQProvider || Provider is SQLAnywhereProvider)
                {
                    qpShell = new QP5.Shell(QP5.Language.Anywhere9);
                }
                else
                {
                    qpShell = new QP5.Shell(QP5.Language.Sybase);
                }
                qpShell.SetParseInfoVersion(QP5.ParseInfoVersion.Edition2007R3p1);
                qpShell.ChunkTerminator = BatchTerminator;
                qpShell.ParameterPrefix = EditorSettings.Instance.ParameterPrefix;
                qpShell.ParameterSuffix = EditorSettings.Instance.ParameterSuffix;
                qpShell.ParameterEscape = EditorSettings.Instance.ParameterEscape;
                // Lines made of an optional word prefix, spelled letter by letter in either case
                // in the pattern, then optional blanks and a colon are user batch commands; a bare
                // ": x" line matches too.
                qpShell.UserBatchRegexp = @"^([ \t]*[tT][oO][aA][dD])?[ \t]*:.*$";
                qpShell.SetLanguageExtensions(QP5.LanguageExtensions.ExtraSpecialCharacters | QP5.LanguageExtensions.TOADMain);

                return new ParserShell(qpShell);
            }
        }

        /// <summary>
        /// No statement terminator is used and assignments are ignored.
        /// </summary>
        public override string StatementTerminator
        {
            get { return null; }
            set { }
        }

        public override bool BatchSupported
        {
            get { return true; }
        }

        /// <summary>
        /// ASE uses the configured script delimiter when one is set; otherwise, and always for IQ
        /// and SQL Anywhere, "go" is used. Assignments are ignored.
        /// </summary>
        public override string BatchTerminator
        {
            get
            {
                if (Provider is SybaseProvider && SybaseSettings.Instance.ScriptDelimiter != null)
                    return SybaseSettings.Instance.ScriptDelimiter;

                return "go";
            }
            set { }
        }

        /// <summary>
        /// Returns the creation number of a driver connection as invariant text, for example "3",
        /// or null for a connection this instance did not create.
        /// </summary>
        public override string ConnectionIdentifier(IDbConnection dbConnection)
        {
            // ReSharper disable once LockThis
            lock (_connectionID)
            {
                if (_connectionID.ContainsKey(dbConnection))
                {
                    var tmp = _connectionID[dbConnection];
                    return tmp.ToString(CultureInfo.InvariantCulture);
                }
            }
            return null;
        }

        /// <summary>
        /// Cancels a running command. For IQ, if the connection object's monitor can be taken
        /// within two seconds the connection is treated as idle and no cancel is sent; otherwise
        /// the command is cancelled. Other providers wait one second and cancel when the connection
        /// is not closed, broken or connecting; errors are ignored.
        /// </summary>
        [HandleProcessCorruptedStateExceptions, System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, ControlThread = true)]
        public override void Cancel(IDbCommand command)
        {
            if (command.Connection != null)
            {
                try
                {
                    if (Provider is IQProvider)
                    {
                        try
                        {
                            // The monitor is released immediately when taken, so this is only a
                            // probe.
                            if (Monitor.TryEnter(command.Connection, 2000))
                            {
                                Monitor.Exit(command.Connection);
                            }
                            else
                            {
                                // Assume connection is busy, send break
                                command.Cancel();
                            }
                        }
                        catch
                        {
                            // Doesn't matter
                        }
                    }
                    else
                    if (command.Connection.State != ConnectionState.Closed
                        && command.Connection.State != ConnectionState.Broken
                        && command.Connection.State != ConnectionState.Connecting)
                    {
                        // The one-second pause runs on the calling thread before the cancel
                        // request.
                        Thread.Sleep(1000);
                        command.Cancel();
                    }
                }

                catch
                {
                    // Doesn't matter
                }
            }

            // The cancellation notice is raised even when no connection was attached or the cancel
            // failed.
            NotificationManager.ADOCommandCancelled(this, this, command);
        }

        /// <summary>
        /// Returns a fresh driver data adapter matching the provider.
        /// </summary>
        protected override IDbDataAdapter Adapter()
        {
            if (Provider is SQLAnywhereProvider || Provider is IQProvider)
            {
                return new SADataAdapter();
            }
            return new AseDataAdapter();
        }

        /// <summary>
        /// Reads the connection's current database without waiting: if another thread holds the
        /// connection's sync object, or the driver throws InvalidOperationException, null is
        /// returned.
        /// </summary>
        public override string CurrentSchema(IDbConnection connection)
        {
            object syncObj = SyncObject(connection);
            // TryEnter with no timeout returns false at once when the lock is taken.
            if (!Monitor.TryEnter(syncObj))
                return null;
            try
            {
                return connection.Database;
            }
            catch (InvalidOperationException) { }
            finally
            {
                Monitor.Exit(syncObj);
            }

            return null;
        }

        /// <summary>
        /// Only ASE connections are switched, under the connection's lock; for SA connections the
        /// call does nothing.
        /// </summary>
        public override void ChangeSchema(IDbConnection conn, string database)
        {
            if (conn is AseConnection)
            {
                object syncObj = SyncObject(conn);
                Monitor.Enter(syncObj);
                try
                {
                    conn.ChangeDatabase(database);
                }
                finally
                {
                    Monitor.Exit(syncObj);
                }
            }
        }

        /// <summary>
        /// The database named in the connection options; DoAfterConnect fills it for ASE when it
        /// was empty.
        /// </summary>
        public override string DefaultSchema
        {
            get { return ConnectOptions.Database; }
        }

        #region ColumnTypes

        /// <summary>
        /// Lists type names from the ASE datatype TRL, reading the default schema for IQ and SQL
        /// Anywhere and master for ASE.
        /// </summary>
        public override List<string> GetAvailableColumnTypes()
        {
            DataTypeListTrl dataTypeTrl;
            if (Provider is IQProvider || Provider is SQLAnywhereProvider)    //It's SQAnywhere
                dataTypeTrl = new Trl.ASE.Datatype.DataTypeListTrl(DefaultSchema, this);
            else
                dataTypeTrl = new Trl.ASE.Datatype.DataTypeListTrl("master", this);
            // Short unsigned names are spelled out: "uint" becomes "unsigned int", "ubigint"
            // "unsigned bigint" and "usmallint" "unsigned smallint".
            return (from trl in dataTypeTrl.GetTrls() let colType = trl.Name == "uint" ? "unsigned int" : trl.Name == "ubigint" ? "unsigned bigint" : trl.Name == "usmallint" ? "unsigned smallint" : trl.Name select colType).ToList();
        }

        public override string GetIntegerDatatype() { return "int"; }
        public override string GetDateTimeDatatype() { return "datetime"; }
        public override string GetDateDatatype() { return "date"; }
        public override string GetTimeDatatype() { return "time"; }
        public override string GetBooleanDatatype() { return "bit"; }

        #endregion ColumnTypes

        #region Insert/Update/Delete stuff

        /// <summary>
        /// Returns the member names of the driver's type enum: SADbType for IQ and SQL Anywhere,
        /// AseDbType otherwise; AssignParameterType parses SA names back with Enum.Parse.
        /// </summary>
        public override string[] GetDataTypeNames()
        {
            if (Provider is IQProvider || Provider is SQLAnywhereProvider)   //It's SQAnywhere
                return Enum.GetNames(typeof(SADbType));
            else
                return Enum.GetNames(typeof(AseDbType));    //It's Sybase (ASE) is default
        }

        /// <summary>
        /// Reports the provider-specific type name; a parameter that is not SA is cast to
        /// AseParameter.
        /// </summary>
        protected override string GetDataTypeNameExt(IDataParameter parameter)
        {
            if (parameter is SAParameter)
            {
                SAParameter param = (SAParameter)parameter;
                return param.SADbType.ToString();
            }
            AseParameter messageParam = (AseParameter)parameter;
            return messageParam.AseDbType.ToString();
        }

        /// <summary>
        /// Writes Size, Precision and Scale joined by the invariant list separator, for example
        /// "50,10,2", the format AssignParameterType splits.
        /// </summary>
        public override string GetOtherInformation(IDataParameter parameter)
        {
            if (parameter is SAParameter)
            {
                SAParameter param = (SAParameter)parameter;
                StringBuilder sb = new StringBuilder();
                // In the format string {0} is the separator and {1} to {3} are the three values.
                sb.AppendFormat(CultureInfo.InvariantCulture, "{1}{0}{2}{0}{3}", CultureInfo.InvariantCulture.TextInfo.ListSeparator, param.Size, param.Precision, param.Scale);
                return sb.ToString();
            }
            AseParameter messageParam = (AseParameter)parameter;
            StringBuilder sbSa = new StringBuilder();
            sbSa.AppendFormat(CultureInfo.InvariantCulture, "{1}{0}{2}{0}{3}", CultureInfo.InvariantCulture.TextInfo.ListSeparator, messageParam.Size, messageParam.Precision, messageParam.Scale);
            return sbSa.ToString();
        }

        #endregion Insert/Update/Delete stuff

        public string ExactServerVersion { get; set; }

        protected override void DoAfterConnect()
        {
            if(Provider is SybaseProvider)
            {
                try
                {
                    // Only an empty database option is filled, so a database named in the options
                    // is kept.
                    if (string.IsNullOrEmpty(ConnectOptions.Database))
                    {
                        // Get default database for the user
                        IDataReader reader = Query("SELECT DB_NAME()", null);
                        reader.Read();
                        string database = reader.GetString(0);
                        reader.Close();
                        ConnectOptions.Database = database;
                    }
                }
                catch
                {
                    // Don't worry about failure now
                }
            }

            if (Provider is SybaseProvider)
            {
                try
                {
                        // The full version text is stored as returned, without splitting it.
                        IDataReader versionReader = Query("SELECT @@version", null);
                        versionReader.Read();
                        ExactServerVersion= versionReader.GetString(0);
                        versionReader.Close();   
                }
                catch
                {
                    // Don't worry about failure now
                }
            }
        }

        /// <summary>
        /// Creates the driver command builder that generates insert, update and delete commands for
        /// grid edits. For the parsed select text, a helper adapter on a separate connection first
        /// derives an update command to check the query is updatable, then a builder for the
        /// caller's adapter is returned.
        /// </summary>
        protected override object CommandBuilder(IDbDataAdapter adapter)
        {
            // Grid edits require auto-commit; otherwise a DatabaseException is raised before any
            // parsing.
            if (!AutoCommit)
            {
                throw new DatabaseException("Grid changes disabled when not in AutoCommit mode.", this);
            }

            DataTable temp;
            lock (SyncObject(adapter.SelectCommand.Connection))
            {
                // A first chunk that is not a select raises the "cannot be updated" error; select
                // chunks are skipped while the adapter already has an UpdateCommand, and if none
                // remain null is returned.
                foreach (var chunk in Parser.Chunks(adapter.SelectCommand.CommandText))
                {
                    var chunkType = chunk.ChunkType;
                    if (chunkType.Equals(QP5.ChunkTypes.Select))
                    {
                        if (adapter.UpdateCommand != null)
                        {
                            continue;
                        }
                        IDbConnection selectConnection = adapter.SelectCommand.Connection;
                        IDataParameterCollection parameters = adapter.SelectCommand.Parameters;
                        ToadDataAdapter helperAdapter = Adapter(adapter.SelectCommand.CommandText, parameters);
                        // When reads open transactions, as Capabilities reports for IQ and SQL
                        // Anywhere, the helper's connection is rolled back first.
                        if (Capabilities.ReadStartsTransaction)
                        {
                            RollbackConnection(helperAdapter.DbDataAdapter.SelectCommand.Connection);
                        }

                        IDbConnection helperConnection = helperAdapter.DbDataAdapter.SelectCommand.Connection;
                        // The helper's ASE connection is switched to the grid connection's
                        // database so table names resolve the same way.
                        if (adapter is AseDataAdapter && !helperConnection.Database.Equals(selectConnection.Database))
                        {
                            helperConnection.ChangeDatabase(selectConnection.Database);
                        }
                        if (!(adapter is SADataAdapter))
                        {
                            // For non-SA adapters the helper's select is replaced with a new
                            // AseCommand on the helper connection, then the original parameters
                            // are added to it.
                            helperAdapter.DbDataAdapter.SelectCommand = new AseCommand(adapter.SelectCommand.CommandText, (AseConnection)helperConnection);
                        }
                        foreach (IDataParameter parameter in adapter.SelectCommand.Parameters)
                        {
                            helperAdapter.DbDataAdapter.SelectCommand.Parameters.Add(parameter);
                        }

                        // The helper connection is locked only while the builder analyses the
                        // query.
                        object syncObj = SyncObject(helperConnection);
                        Lock.Acquire(syncObj);
                        try
                        {
                            if (adapter is AseDataAdapter)
                            {
                                using (AseCommandBuilder builder = new AseCommandBuilder((AseDataAdapter)helperAdapter.DbDataAdapter))
                                {
                                    builder.SetAllValues = false;
                                    builder.ConflictOption = ConflictOption.OverwriteChanges;
                                    // GetUpdateCommand is called only so the builder analyses the
                                    // query; its result is discarded with the disposed builder,
                                    // and a query it cannot update raises here before the real
                                    // builder is made.
                                    builder.GetUpdateCommand();
                                }
                            }
                            if (adapter is SADataAdapter)
                            {
                                using (SACommandBuilder builder = new SACommandBuilder((SADataAdapter)helperAdapter.DbDataAdapter))
                                {
                                    builder.SetAllValues = false;
                                    builder.ConflictOption = ConflictOption.OverwriteChanges;
                                    builder.GetUpdateCommand();
                                }
                            }
                        }
                        finally
                        {
                            Lock.Release(syncObj);
                        }
                        // The returned builder is attached to the caller's adapter with
                        // SetAllValues false and OverwriteChanges, so updates set only changed
                        // columns and match rows by key without comparing original values.
                        if (adapter is SADataAdapter)
                            return
                                new SACommandBuilder((SADataAdapter)adapter)
                                {
                                    SetAllValues = false,
                                    ConflictOption = ConflictOption.OverwriteChanges
                                };

                        return
                            new AseCommandBuilder((AseDataAdapter)adapter)
                            {
                                SetAllValues = false,
                                ConflictOption = ConflictOption.OverwriteChanges
                            };
                    }
                    //Intentionally left in to allow for possible future changes by Sybase
                    throw new DatabaseException(Global.GetString("SQL returned data that cannot be updated."), this);
                }
                temp = null; /* Executed when there is no first element */
            }
            return temp;
        }

        /// <summary>
        /// A size of -1 means no length and gives "varchar"; otherwise 30, say, gives
        /// "varchar(30)".
        /// </summary>
        public override string GetSimpleStringDatatype(int size)
        {
            if (size != -1)
            {
                return string.Format("varchar({0})", size);
            }
            return "varchar";
        }

        /// <summary>
        /// Servers with major version 15 or above get bigint; older ones get decimal.
        /// </summary>
        public override string GetBigIntegerDatatype()
        {
            if (Version.Major >= 15)
            {
                return "bigint";
            }
            else
            {
                return "decimal";
            }
        }

        protected override void OpenConnection(IDbConnection connection)
        {
            try
            {
                base.OpenConnection(connection);
                AseConnection aseConnection = connection as AseConnection;
                if (aseConnection != null)
                {
                    // Set quoted identifiers on
                    string serverVer = null;
                    using (var cmd = aseConnection.CreateCommand())
                    {
                        cmd.CommandText = "SELECT @@version";
                        using (var reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                // The version is the second slash-separated field of @@version, so
                                // "Name/12.5/rest" gives "12.5".
                                string[] temp = (reader.GetString(0)).Split('/');
                                serverVer = temp[1];
                            }
                        }
                    }

                    // Only an exact "12.5" matches; "12.5.4" does not.
                    if (serverVer != null && serverVer.Equals("12.5"))
                    {
                        using (var identifiersCmd = new AseCommand("set quoted_identifier on")
                        {
                            Connection = aseConnection
                        })
                        {
                            identifiersCmd.ExecuteNonQuery();
                        }
                    }

                    // Deal with automatic transactions
                    lock (_implicitTransactions)
                    {
                        // SetupImplicitTransaction takes this same lock again, and Monitor locks
                        // are re-entrant on one thread, so the nested lock does not deadlock.
                        SetupImplicitTransaction(aseConnection);
                    }
                }
                else
                {
                    var saConn = connection as SAConnection;
                    if (saConn != null)
                    {
                        // The version comes from the driver's ServerVersion rather than a query.
                        DatabaseVersion version = new DatabaseVersion(saConn.ServerVersion);
                        if (version.Major > 10)
                        {
                            // Compares whole days since the password was set, hours divided by 24
                            // with integer division, with the policy's password_grace_time; a zero
                            // value never flags. Single quotes in the user name are doubled before
                            // it is placed in the literal.
                            string txt = string.Format(@"
set quoted_identifier on;

select case when datediff(hour,u.password_creation_time,now())/24>=l.login_option_value and l.login_option_value<>0 then 'true' else 'false' end
from SYS.SYSUSER u 
left join SYS.SYSLOGINPOLICYOPTION l
on l.login_policy_id = u.login_policy_id
where u.user_name='{0}'
and l.login_option_name= 'password_grace_time'", (ConnectOptions.UserName ?? string.Empty).Replace("'", "''"));
                            bool close = false;

                            using (var cmd = saConn.CreateCommand())
                            {
                                cmd.CommandText = txt;
                                using (var reader = cmd.ExecuteReader())
                                {
                                    if (reader.Read())
                                    {
                                        // A value reading "true", in any case, sets close; no row
                                        // or other text leaves it false.
                                        bool.TryParse(reader.GetString(0), out close);
                                    }
                                }
                            }

                            // When close is true the user is offered a password change; the
                            // connection stays open whatever they answer.
                            if (close)
                            {
                                if (ConfirmationForm.Show(ConfirmationButtons.YesNo, SystemIcons.Error, Global.GetString("Password Expired"),
                                      Global.GetString("Your password is about to expire\n" +
                                          " Do you want to change your database password now?")).Equals(DialogResult.Yes))
                                {
                                    if (ChangePassword())
                                    {
                                        ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Information, Global.GetString("Password Changed"),
                                            Global.GetString("Your password has been changed."));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (AseException ex)
            {
                // The message prefix is compared case-insensitively and differs between drivers:
                // ASE here, and SA below without the leading "The".
                if (ex.Message.StartsWith("The password has expired", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (ConfirmationForm.Show(ConfirmationButtons.YesNo, SystemIcons.Error, Global.GetString("Password Expired"),
                                      Global.GetString("Your password has expired, would you like to change it now?")).Equals(DialogResult.Yes))
                    {
                        if (ChangePassword())
                        {
                            ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Information, Global.GetString("Password Changed"),
                                      Global.GetString("Your password has been changed."));
                        }
                    }
                    // IgnoredException is raised even after a successful change, so this open
                    // attempt still fails and the caller must connect again.
                    throw new IgnoredException(ex.Message);
                }
                throw new DatabaseException(ex.Message, this);
            }
            catch (SAException ex)
            {
                if (ex.Message.StartsWith("password has expired", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (ConfirmationForm.Show(ConfirmationButtons.YesNo, SystemIcons.Error, Global.GetString("Password Expired"),
                                      Global.GetString("Your password has expired, would you like to change it now?")).Equals(DialogResult.Yes))
                    {
                        if (ChangePassword())
                        {
                            ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Information, Global.GetString("Password Changed"),
                                      Global.GetString("Your password has been changed."));
                        }
                    }
                    throw new IgnoredException(ex.Message);
                }
                throw new DatabaseException(ex.Message, this);
            }
        }

        // This method returns a clone of the insert command with the assign
        // parameters from the data table
        public override IDbCommand GetInsertCommand(IDbDataAdapter adapter, object commandBuilder, DataRow row, string[] fields)
        {
            // The insert command is generated once from the command builder and cached on the
            // adapter.
            if (adapter.InsertCommand == null)
            {
                adapter.InsertCommand = ((DbCommandBuilder)commandBuilder).GetInsertCommand();
            }
            // Each call builds a separate command on the insert command's connection with cloned
            // parameters, so rows never share parameter objects.
            IDbCommand command = adapter.InsertCommand.Connection.CreateCommand();
            command.CommandText = adapter.InsertCommand.CommandText;
            command.CommandTimeout = adapter.InsertCommand.CommandTimeout;

            for (int i = 0; i < adapter.InsertCommand.Parameters.Count; i++)
            {
                command.Parameters.Add(CloneParameter((IDataParameter)adapter.InsertCommand.Parameters[i]));
            }

            foreach (IDataParameter parameter in command.Parameters.Cast<IDataParameter>())
            {
                // Each clone is filled from the row column named by its SourceColumn through
                // AssignParameterValue, which ends in the provider binders above.
                AssignParameterValue(parameter, row[parameter.SourceColumn]);
            }

            return command;
        }

        /// <summary>
        /// These pass straight to the DbCommandBuilder; a null builder gives null rather than an
        /// exception.
        /// </summary>
        protected override IDbCommand GetFullInsertCommand(object commandBuilder)
        {
            return ((DbCommandBuilder)commandBuilder)?.GetInsertCommand();
        }

        public override IDbCommand GetUpdateCommand(DataTable table, object commandBuilder)
        {
            return ((DbCommandBuilder)commandBuilder)?.GetUpdateCommand();
        }

        public override IDbCommand GetDeleteCommand(DataTable table, object commandBuilder)
        {
            return ((DbCommandBuilder)commandBuilder)?.GetDeleteCommand();
        }

        protected override DatabaseVersion DatabaseVersion()
        {
            IDbConnection connection = Db();
            try
            {
                DatabaseVersion retValue = new DatabaseVersion(11, 0, 0);
                if (connection is SAConnection)
                {
                    retValue = new DatabaseVersion(((SAConnection)connection).ServerVersion);
                }
                else
                {
                    using (IDbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT @@version";
                        using (IDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                // A reply like "Name/15.7/rest" yields version 15.7.
                                string[] temp = ((string)reader.GetValue(0)).Split('/');
                                retValue = new DatabaseVersion(temp[1]);
                            }
                        }
                    }
                }
                return retValue;
            }
            catch (Exception)
            {
                // Every exception, including a reply without a slash, maps to 11.0.0.
                return new DatabaseVersion(11, 0, 0);
            }
            finally
            {
                Release(connection);
            }
        }

        /// <summary>
        /// After the base decides, ASE commands run from the editor with processing allowed are
        /// switched to NoProcessing.
        /// </summary>
        public override void SpecialExecute(SpecialExecuteContext context)
        {
            base.SpecialExecute(context);

            if (context.AllowProcessing && context.ExecutedFromEditor && context.DbConnection is AseConnection)
            {
                context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.NoProcessing;
            }
        }

        /// <summary>
        /// Creates a driver connection, subscribes the message handlers and numbers it in
        /// _connectionID. connectionString is used only on the ASE branch; the SA branch starts
        /// from ConnectString.
        /// </summary>
        protected override IDbConnection CreateConnection()
        {
            string connectionString = ConnectString;
            // Before SetupForegroundConnection has run, _foregroundConnection is null, so every
            // connection made until then gets the rewritten string.
            if (_foregroundConnection == null)
            {
                // This is a temporary connection (such as the monitor connection), no messages
                connectionString = ConnectString.Replace("IgnoreErrorsIfRSPending=1;", "IgnoreErrorsIfRSPending=0;");
            }

            IDbConnection connection;

            if (Provider is IQProvider || Provider is SQLAnywhereProvider)    //This is SQAnywhere connection
            {
                // Add a unique identifier to each connection
                Random rnd = new Random(DateTime.Now.Millisecond);
                // SA connections get a CON= name made of the application's short name and a number
                // from 0 to 9999 drawn from a Random seeded with the current millisecond.
                string typeOfConnection = string.Format("CON={0}, {1};", MapValidation.ApplicationShortName, rnd.Next(0, 10000));
                connection = new SAConnection(string.Format("{0};{1}", ConnectString, typeOfConnection));
                ((SAConnection)connection).InfoMessage += conn_SAInfoMessage;
            }
            else
            {  // This is ASE connection
                connection = new AseConnection(connectionString);
                ((AseConnection)connection).InfoMessage += conn_InfoMessage;
                ((AseConnection)connection).TraceEnter += conn_TraceEnter;
                ((AseConnection)connection).TraceExit += conn_TraceExit;
            }

            lock (_connectionID)
            {
                // Numbers increase per instance, and the lock stops two threads from getting the
                // same number.
                _connectionID[connection] = ++_idSeed;
            }

            return connection;
        }

        /// <summary>
        /// Null until SetupForegroundConnection runs; CreateConnection and SetupImplicitTransaction
        /// compare against it.
        /// </summary>
        private IDbConnection _foregroundConnection;

        /// <summary>
        /// Builds an unopened connection from a copy of the current options; ASE monitor
        /// connections point at master while IQ and SQL Anywhere keep the configured database. No
        /// handlers are attached and it is not numbered; null is returned for an unknown provider.
        /// </summary>
        public IDbConnection CreateMonitorConnection()
        {
            SybaseConnectMediator monitorConMedVar = null;
            if (Provider is SybaseProvider)
            {
                monitorConMedVar = new SybaseConnectMediator();
            }
            else if (Provider is IQProvider)
            {
                monitorConMedVar = new IQConnectMediator();
            }
            else if (Provider is SQLAnywhereProvider)
            {
                monitorConMedVar = new SQLAnywhereConnectMediator();
            }

            IDbConnection tmpDbConn = null;
            if (monitorConMedVar != null)
            {
                ((ConnectMediator)monitorConMedVar).Copy(ConnectOptions);
                ((ConnectMediator)monitorConMedVar).Database = Provider is SybaseProvider ? "master" : ConnectOptions.Database;
                // The copied mediator builds its own connect string, so the monitor never shares
                // the main ConnectString.
                if (Provider is SybaseProvider)
                {
                    tmpDbConn = new AseConnection(Provider.ConnectString(monitorConMedVar));
                }
                else if (Provider is IQProvider || Provider is SQLAnywhereProvider)
                {
                    tmpDbConn = new SAConnection(Provider.ConnectString(monitorConMedVar));
                }
            }
            return tmpDbConn;
        }

        /// <summary>
        /// Copies name, type, size, direction, nullability, precision, scale, source column, source
        /// version and value into a new parameter of the same driver class; anything that is not SA
        /// is cast to AseParameter.
        /// </summary>
        public override IDataParameter CloneParameter(IDataParameter parameter)
        {
            if (parameter is SAParameter)
            {
                SAParameter param = (SAParameter)parameter;
                return new SAParameter(param.ParameterName, param.SADbType, param.Size, param.Direction, param.IsNullable, param.Precision, param.Scale, param.SourceColumn, param.SourceVersion, param.Value);
            }
            //IQ and Anywhere IDbDataCommands VS Sybase ASE IDbDataCommands
            AseParameter messageParam = (AseParameter)parameter;
            return new AseParameter(messageParam.ParameterName, messageParam.AseDbType, messageParam.Size, messageParam.Direction, messageParam.IsNullable, messageParam.Precision, messageParam.Scale, messageParam.SourceColumn, messageParam.SourceVersion, messageParam.Value);
        }

        /// <summary>
        /// Builds a TRL path by appending USER/ and the encoded, unquoted database name to
        /// TypeTrl's string form.
        /// </summary>
        public override ITrl GetOwnerList(string strDatabase)
        {
            return TrlScheme.CreateTrl(TypeTrl + @"USER/" + TrlParser.Encode(Scheme.Unquote(this, strDatabase, true)), this);
        }

        /// <summary>
        /// Takes the first name from a current-user TRL: for ASE it is evaluated in the schema of
        /// the given TRL's parser, for IQ and SQL Anywhere the argument is not used, and an empty
        /// result makes the index access throw.
        /// </summary>
        public override string GetDefaultOwner(ITrl trl)
        {
            string retOwner;
            if (Provider is IQProvider || Provider is SQLAnywhereProvider)    // It's SQAnywhere
            {
                Trl.SA.User.CurrentUserTrl currentUserTrl = new Trl.SA.User.CurrentUserTrl(this);
                retOwner = currentUserTrl.GetTrls()[0].Name;
            }
            else
            {
                Trl.ASE.User.CurrentUserTrl currentUserTrl = new Trl.ASE.User.CurrentUserTrl(trl.Parser.Schema, this);
                retOwner = currentUserTrl.GetTrls()[0].Name;
            }

            return retOwner;
        }

        /// <summary>
        /// Prefixes the base message with the first ASE error's number, level, state, server and
        /// line when the inner exception is an AseException, then marks it with a "&lt;link&gt;"
        /// placeholder and builds a documentation link from the server version.
        /// </summary>
        public override string EnhanceDbErrorMessage(Exception exception, out string link)
        {
            string retString = base.EnhanceDbErrorMessage(exception, out link);
            AseException aseException = exception.InnerException as AseException;
            // Only the first error of the collection is reported.
            if (aseException?.Errors != null && aseException.Errors.Count > 0)
            {
                int messageNumber = aseException.Errors[0].MessageNumber;
                int lineNumber = aseException.Errors[0].LineNum;
                string serverName = aseException.Errors[0].ServerName;
                int state = aseException.Errors[0].State;
                int severity = aseException.Errors[0].Severity;
                if(!string.IsNullOrEmpty(retString))
                    retString = string.Format("Msg {0}, Level {1}, State {2}, Server {3}, Line {4} - ", new object[] { messageNumber, severity, state, serverName, lineNumber }) + retString;
            }
            
            if (!string.IsNullOrEmpty(retString))
            {
                // The build number is dropped when below 1, so 15.7.0 is written 15.7.
                string versionText = string.Format("{0}.{1}.{2}", Version.Major, Version.Minor, Version.Build);
                if (Version.Build < 1)
                {
                    versionText = string.Format("{0}.{1}", Version.Major, Version.Minor);
                }
                // 15.0.1 is written without dots as "1501" in the link.
                if (versionText.Equals("15.0.1"))
                {
                    versionText = "1501";
                }
                //{0} - displays the body text of the regular exception
                retString = string.Format("<link> - {0}", retString);
                // Versions above 15.0 use one link pattern and older versions another; both
                // compare DatabaseVersion values built from the same text.
                link = new DatabaseVersion(versionText) > new DatabaseVersion("15.0") ? string.Format("http://infocenter.sybase.com/help/index.jsp?topic=/com.sybase.infocenter.help.ase.{0}/title.htm", versionText) : string.Format("http://infocenter.sybase.com/help/index.jsp?topic=/com.sybase.help.ase_{0}/title.htm", versionText);

            }
            return retString;
        }

        /// <summary>
        /// Settable cost value that TotalCost reads back.
        /// </summary>
        public double SAPTotalCost { get; set; }

        #region Version Control

        /// <summary>
        /// Version control updates send every value, not only changed ones.
        /// </summary>
        protected override bool OnlyUpdateChangedValues
        {
            get { return false; }
        }

        /// <summary>
        /// Version control behaviour specific to this connection comes from
        /// SybaseVersionControlExtension.
        /// </summary>
        protected override IVersionControlExtension CreateVersionControlExtension()
        {
            return new SybaseVersionControlExtension(this);
        }

        /// <summary>
        /// Builds prefix_host_port_schema, so prefix "P", host "srv", port 5000 and schema "db"
        /// give "P_srv_5000_db", and always reports the name as schema-specific.
        /// </summary>
        public override string GetPublishingName(string schema, bool isRALLEREXSupportNoSchema, out bool schemaSpecific)
        {
            schemaSpecific = false;
            // host_port_db
            string result = GetPublishingPrefix();
            string name = ConnectOptions.HostName + "_" + ((SybaseConnectMediator)ConnectOptions).Port + "_" + schema;
            // Schema specific packages
            schemaSpecific = true;
            return result + "_" + name;
        }

        /// <summary>
        /// Trims whitespace and then all trailing semicolons before the base prepares the query, so
        /// "select 1 ;; " becomes "select 1 " with its inner space kept.
        /// </summary>
        protected override ProxyCommand PrepareQuery(IDbConnection connection, bool release, string sql, object[] parameters)
        {
            sql = sql.Trim().TrimEnd(';');
            return base.PrepareQuery(connection, release, sql, parameters);
        }

        #endregion Version Control

        /// <summary>
        /// Reshapes exceptions before the base handles them: a specific dictionary
        /// ArgumentException from the ASE client becomes an InformationException, first-error
        /// number 19603 suppresses the exception by returning null, and number 975 becomes a
        /// DatabaseException whose inner exception lists every error message on its own line.
        /// </summary>
        public override Exception PreProcessException(Exception exc)
        {
            // All five conditions must hold: provider type ASE, an ArgumentException from
            // mscorlib, the duplicate-key message, and "nextresult()" in the lower-cased stack
            // trace.
            if (Provider.Type == "ASE" && exc is ArgumentException && exc.Source == "mscorlib" && exc.Message.Contains("Item has already been added. Key in dictionary") && exc.StackTrace.ToLower().Contains("nextresult()"))
            {
                return new InformationException(MessageBoxIcon.Hand, "ASE Client error", exc);
            }
            AseException aseException = exc.InnerException as AseException;
            // Only the first error's number is checked, whatever errors follow it.
            if (aseException != null && aseException.Errors.Count > 0 && aseException.Errors[0].MessageNumber == 19603)
                return null;
            
            // The combined messages keep the server's error order, one per line.
            if (aseException != null && aseException.Errors.Count > 0 && aseException.Errors[0].MessageNumber == 975)
            {
                var message = new StringBuilder();
                foreach (AseError error in aseException.Errors)
                {
                    message.AppendLine(error.Message);
                }
                var innerException = new Exception(message.ToString());
                return new DatabaseException(exc.Message, this, innerException);
            }
            return base.PreProcessException(exc);
        }

        /// <summary>
        /// For IQ and SQL Anywhere the name is split on dots: database is the default schema, owner
        /// the first part and tableName the second; a name without a dot becomes the owner with an
        /// empty tableName. ASE uses the base split.
        /// </summary>
        public override void GetImportTableInfo(string newTableName, out string database, out string owner, out string tableName)
        {
            database = string.Empty;
            owner = string.Empty;
            tableName = string.Empty;
            if (Provider is IQProvider || Provider is SQLAnywhereProvider)
            {
                var tableNameSplit = newTableName.Split(new char[] { '.' });
                database = DefaultSchema;
                // Only the first two parts are used, so "a.b.c" gives owner "a" and table "b".
                owner = tableNameSplit[0];
                if (tableNameSplit.Length > 1)
                {
                    tableName = tableNameSplit[1];
                }
            }
            else
                base.GetImportTableInfo(newTableName, out database, out owner, out tableName);
        }

        /// <summary>
        /// ASE gets the ASE database map, and IQ and SQL Anywhere the SA one.
        /// </summary>
        public override DBMap GetDatabaseMapInstance()
        {
            if (Provider is SybaseProvider)
            {
                return new ASEDBMap();
            }
            return new SADBMap();
        }

        /// <summary>
        /// After the base releases the connection, providers whose reads start transactions, IQ and
        /// SQL Anywhere per Capabilities, have the connection rolled back so those read
        /// transactions end.
        /// </summary>
        public override void Release(IDbConnection connection)
        {
            base.Release(connection);

            if (Capabilities.ReadStartsTransaction)
            {
                RollbackConnection(connection);
            }
        }
    }
}
