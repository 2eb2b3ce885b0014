/*
 * Holds the record-format settings of an external table's access parameters for editing in a
 * property grid, and turns them into a block of access-parameter text. Every setter stores its
 * value and calls notifyAboutChanges only when the value actually differs. That call fires the
 * change delegate shared through TableAttributes, then the grid update. PropertyFilter hides
 * detail properties until the selector they depend on is set; for example, the bad file directory
 * and name stay hidden until BadFile is SpecifyValue. GetScript reads the same properties and
 * writes one clause per line, leaving out or negating clauses whose selectors are not set.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Doe.Table.External.Editors;
using Quest.Toad.Oracle.Doe.Table.Enums;

using System.Text;


namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters
{
    public sealed class AttrRecordFormat : GlobalizedObject
    {
        /// <summary>
        /// Taken from the table attributes in the constructor and invoked on every real change, so
        /// all sections sharing those attributes hear about edits here.
        /// </summary>
        private AttributesChangedEventHandler _attrChangedDelegate;

        /// <summary>
        /// Defaults to newline-delimited records, which GetScript writes as RECORDS DELIMITED BY
        /// NEWLINE.
        /// </summary>
        private TableEnumExternalRecordLength _recordLength = TableEnumExternalRecordLength.DelimitedByNewLine;
        /// <summary>
        /// Used only when RecordLength is DelimitedBy. GetScript then writes it into the clause
        /// exactly as typed, without adding quotes.
        /// </summary>
        private string _recordDelimiter = "";
        /// <summary>
        /// Record size used by both the Fixed and the Variable formats; it is ignored for the
        /// delimited forms.
        /// </summary>
        private int _recordLengthValue;

        /// <summary>
        /// Each of the three file selectors pairs with a directory and a name. Those two are shown,
        /// and the file clause is written, only when the selector is SpecifyValue.
        /// </summary>
        private TableEnumExternalSpecifyValue _badFile;
        private string _badFileDirectory = "";
        private string _badFileName = "";

        private TableEnumExternalSpecifyValue _discardFile;
        private string _discardFileDirectory = "";
        private string _discardFileName = "";

        private TableEnumExternalSpecifyValue _logFile;
        private string _logFileDirectory = "";
        private string _logFileName = "";

        /// <summary>
        /// "Default" in any letter case, like a blank value, makes GetScript leave out the
        /// CHARACTERSET clause.
        /// </summary>
        private string _characterSet = "Default";
        private TableEnumExternalDataEdian _dataEndian;
        private TableEnumExternalByteOrderMark _byteOrderMark;

        private TableEnumExternalStringSizesIn _stringSizesIn;

        private TableEnumExternalSpecifyValue _readSizeSpecify;
        /// <summary>
        /// Scaled to kilobytes by convertToKilobytes, using _readSizeUnit, before it is written.
        /// </summary>
        private int _readSize;
        private EnumStorageUnit _readSizeUnit;

        private TableEnumExternalSpecifyValue _dateCacheSpecify;
        /// <summary>
        /// Written as entered, with no unit scaling, and only when _dateCacheSpecify is
        /// SpecifyValue.
        /// </summary>
        private int _dateCache;

        /// <summary>
        /// Always written as a SKIP clause, even when it is zero.
        /// </summary>
        private int _skip;

        /// <summary>
        /// Written as LOAD WHEN only when it is non-blank after trimming.
        /// </summary>
        private string _loadWhen = "";

        private TableAttributes _tableAttrs;

        /// <summary>
        /// Keeps the table attributes for DirectoryEditor lookups and takes the shared change
        /// delegate from them, so tableAttrs must not be null.
        /// </summary>
        public AttrRecordFormat(TableAttributes tableAttrs)
        {
            this._tableAttrs = tableAttrs;
            _attrChangedDelegate = _tableAttrs.AttributesChangedDelegate;
        }

        [Browsable(false)]
        public TableAttributes CommonTableAttributes
        {
            get
            {
                return _tableAttrs;
            }
        }

        [PropertyOrder(10),
        GlobalizedCategory("General"),
        GlobalizedName("Record Length")]
        public TableEnumExternalRecordLength RecordLength
        {
            get
            {
                return this._recordLength;
            }
            set
            {
                // Changing RecordLength also changes which of RecordDelimiter and
                // RecordLengthValue the filter shows.
                if (value != this._recordLength)
                {
                    this._recordLength = value;
                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(20),
         GlobalizedCategory("General"),
         GlobalizedName("Record Delimiter")]
        public string RecordDelimiter
        {
            get
            {
                return this._recordDelimiter;
            }
            set
            {
                // Strings are compared exactly, so a change that only alters letter case or
                // spacing still notifies.
                if (value != this._recordDelimiter)
                {
                    this._recordDelimiter = value;
                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(21),
        GlobalizedCategory("General"),
        GlobalizedName("Record Length Value")]
        public int RecordLengthValue
        {
            get
            {
                return this._recordLengthValue;
            }
            set
            {
                if (value != this._recordLengthValue)
                {
                    this._recordLengthValue = value;
                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(30),
        GlobalizedCategory("General"),
        GlobalizedName("Bad File")]
        public TableEnumExternalSpecifyValue BadFile
        {
            get
            {
                return this._badFile;
            }
            set
            {
                // BadFile decides both whether BadFileDirectory and BadFileName are shown and
                // whether GetScript writes BADFILE or NOBADFILE.
                if (value != this._badFile)
                {
                    this._badFile = value;
                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(40),
            GlobalizedCategory("General"),
            GlobalizedName("Bad File Directory")]
        [Editor(typeof(DirectoryEditor), typeof(UITypeEditor))]
        public string BadFileDirectory
        {
            get
            {
                // DirectoryEditor.ITrl is static and shared by every instance, so each read points
                // it back at this table's ITrl before the editor can be used. The reads inside
                // GetScript set it as well.
                DirectoryEditor.ITrl = this.CommonTableAttributes.ITrl;
                return this._badFileDirectory;
            }
            set
            {
                if (value != this._badFileDirectory)
                {
                    this._badFileDirectory = value;
                    this.notifyAboutChanges();
                }
            }
        }


        [PropertyOrder(50),
        GlobalizedCategory("General"),
        GlobalizedName("Bad File Name")]
        public string BadFileName
        {
            get
            {
                return this._badFileName;
            }
            set
            {
                if (value != this._badFileName)
                {
                    this._badFileName = value;
                    this.notifyAboutChanges();
                }
            }
        }


        [PropertyOrder(60),
        GlobalizedCategory("General"),
        GlobalizedName("Discard File")]
        public TableEnumExternalSpecifyValue DiscardFile
        {
            get
            {
                return this._discardFile;
            }
            set
            {
                if (value != this._discardFile)
                {
                    // DiscardFile controls DiscardFileDirectory and DiscardFileName in the same
                    // way BadFile controls the bad-file pair.
                    this._discardFile = value;
                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(70),
        GlobalizedCategory("General"),
        GlobalizedName("Discard File Directory")]
        [Editor(typeof(DirectoryEditor), typeof(UITypeEditor))]
        public string DiscardFileDirectory
        {
            get
            {
                // Same static hand-off as in BadFileDirectory, made on every read.
                DirectoryEditor.ITrl = this.CommonTableAttributes.ITrl;
                return this._discardFileDirectory;
            }
            set
            {
                if (value != this._discardFileDirectory)
                {
                    this._discardFileDirectory = value;
                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(80),
        GlobalizedCategory("General"),
        GlobalizedName("Discard File Name")]
        public string DiscardFileName
        {
            get
            {
                return this._discardFileName;
            }
            set
            {
                if (value != this._discardFileName)
                {
                    this._discardFileName = value;
                    this.notifyAboutChanges();
                }
            }
        }



        [PropertyOrder(90),
        GlobalizedCategory("General"),
        GlobalizedName("Log File")]
        public TableEnumExternalSpecifyValue LogFile
        {
            get
            {
                return this._logFile;
            }
            set
            {
                if (value != this._logFile)
                {
                    // LogFile controls LogFileDirectory and LogFileName and chooses between
                    // LOGFILE and NOLOGFILE.
                    this._logFile = value;
                    this.notifyAboutChanges();
                }
            }
        }


        [PropertyOrder(100),
            GlobalizedCategory("General"),
            GlobalizedName("Log File Directory")]
        [Editor(typeof(DirectoryEditor), typeof(UITypeEditor))]
        public string LogFileDirectory
        {
            get
            {
                // Same static hand-off as in BadFileDirectory, made on every read.
                DirectoryEditor.ITrl = this.CommonTableAttributes.ITrl;
                return this._logFileDirectory;
            }
            set
            {
                if (value != this._logFileDirectory)
                {
                    this._logFileDirectory = value;
                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(110),
        GlobalizedCategory("General"),
        GlobalizedName("Log File Name")]
        public string LogFileName
        {
            get
            {
                return this._logFileName;
            }
            set
            {
                if (value != this._logFileName)
                {
                    this._logFileName = value;
                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(120),
        GlobalizedCategory("General"),
        GlobalizedName("Character Set")]
        [Editor(typeof(StringDefaultEditor), typeof(UITypeEditor))]
        public string CharacterSet
        {
            get
            {
                return this._characterSet;
            }
            set
            {
                if (value != this._characterSet)
                {
                    this._characterSet = value;
                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(130),
        GlobalizedCategory("General"),
        GlobalizedName("Data Endian")]
        public TableEnumExternalDataEdian DataEndian
        {
            get
            {
                return this._dataEndian;
            }
            set
            {
                if (value != this._dataEndian)
                {
                    // Only Little and Big lead to a clause in GetScript; any other value writes
                    // nothing.
                    this._dataEndian = value;
                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(140),
        GlobalizedCategory("General"),
        GlobalizedName("Byte Order Mark")]
        public TableEnumExternalByteOrderMark ByteOrderMark
        {
            get
            {
                return this._byteOrderMark;
            }
            set
            {
                if (value != this._byteOrderMark)
                {
                    // Only Check and NoCheck lead to a clause; any other value writes nothing.
                    this._byteOrderMark = value;
                    this.notifyAboutChanges();
                }
            }
        }


        [PropertyOrder(150),
        GlobalizedCategory("General"),
        GlobalizedName("String Sizes In")]
        public TableEnumExternalStringSizesIn StringSizesIn
        {
            get
            {
                return this._stringSizesIn;
            }
            set
            {
                if (value != this._stringSizesIn)
                {
                    // Only Bytes and Character lead to a clause; any other value writes nothing.
                    this._stringSizesIn = value;
                    this.notifyAboutChanges();
                }
            }
        }


        [PropertyOrder(160),
        GlobalizedCategory("General"),
        GlobalizedName("Readsize")]
        public TableEnumExternalSpecifyValue ReadSizeSpecify
        {
            get
            {
                return this._readSizeSpecify;
            }
            set
            {
                if (value != this._readSizeSpecify)
                {
                    // ReadSizeSpecify shows or hides both ReadSize and ReadSizeUnit and decides
                    // whether READSIZE is written.
                    this._readSizeSpecify = value;
                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(170),
        GlobalizedCategory("General"),
        GlobalizedName("Readsize value")]
        public int ReadSize
        {
            get
            {
                return this._readSize;
            }
            set
            {
                if (value != this._readSize)
                {
                    this._readSize = value;
                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(180),
        GlobalizedCategory("General"),
        GlobalizedName("Readsize Unit")]
        public EnumStorageUnit ReadSizeUnit
        {
            get
            {
                return this._readSizeUnit;
            }
            set
            {
                if (value != this._readSizeUnit)
                {
                    this._readSizeUnit = value;
                    this.notifyAboutChanges();
                }
            }
        }


        [PropertyOrder(190),
        GlobalizedCategory("General"),
        GlobalizedName("Date Cache")]
        public TableEnumExternalSpecifyValue DateCacheSpecify
        {
            get
            {
                return this._dateCacheSpecify;
            }
            set
            {
                if (value != this._dateCacheSpecify)
                {
                    // DateCacheSpecify shows or hides DateCache and decides whether DATE_CACHE is
                    // written.
                    this._dateCacheSpecify = value;
                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(200),
        GlobalizedCategory("General"),
        GlobalizedName("Date cache value")]
        public int DateCache
        {
            get
            {
                return this._dateCache;
            }
            set
            {
                if (value != this._dateCache)
                {
                    this._dateCache = value;
                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(210),
        GlobalizedCategory("General"),
        GlobalizedName("Skip")]
        public int Skip
        {
            get
            {
                return this._skip;
            }
            set
            {
                if (value != this._skip)
                {
                    this._skip = value;
                    this.notifyAboutChanges();
                }
            }
        }


        [PropertyOrder(220),
        GlobalizedCategory("General"),
        GlobalizedName("Load When")]
        public string LoadWhen
        {
            get
            {
                return this._loadWhen;
            }
            set
            {
                if (value != this._loadWhen)
                {
                    this._loadWhen = value;
                    this.notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// Fires the shared delegate before the grid update, so listeners on the table attributes
        /// see the new value first.
        /// </summary>
        private void notifyAboutChanges()
        {
            _attrChangedDelegate(this, new EventArgs());
            OnPropertiesUpdated(this, null);
        }

        /// <summary>
        /// Visible is the default. Only the dependent properties listed below are computed; any
        /// name not listed, such as BadFile, CharacterSet or DataEndian, is always shown.
        /// </summary>
        private bool calculatePropertyVisible(string propertyName)
        {
            bool result = true;

            switch (propertyName)
            {
                // These three are always visible; their cases leave the default in place.
                case "RecordLength":
                case "Skip":
                case "LoadWhen":
                    break;
                case "RecordDelimiter":
                    // For example, RecordLength = DelimitedBy shows RecordDelimiter and hides
                    // RecordLengthValue.
                    result = (this.RecordLength == TableEnumExternalRecordLength.DelimitedBy);
                    break;
                case "RecordLengthValue":
                    // Fixed and Variable both need a length; DelimitedBy and the newline default
                    // do not, so RecordLengthValue is hidden for them.
                    result = (this.RecordLength == TableEnumExternalRecordLength.Fixed || this.RecordLength == TableEnumExternalRecordLength.Variable);
                    break;
                case "BadFileDirectory":
                    result = (this.BadFile == TableEnumExternalSpecifyValue.SpecifyValue);
                    break;
                case "BadFileName":
                    result = (this.BadFile == TableEnumExternalSpecifyValue.SpecifyValue);
                    break;
                case "DiscardFileDirectory":
                    result = (this.DiscardFile == TableEnumExternalSpecifyValue.SpecifyValue);
                    break;
                case "DiscardFileName":
                    result = (this.DiscardFile == TableEnumExternalSpecifyValue.SpecifyValue);
                    break;
                case "LogFileDirectory":
                    result = (this.LogFile == TableEnumExternalSpecifyValue.SpecifyValue);
                    break;
                case "LogFileName":
                    result = (this.LogFile == TableEnumExternalSpecifyValue.SpecifyValue);
                    break;
                case "ReadSize":
                    result = (this.ReadSizeSpecify == TableEnumExternalSpecifyValue.SpecifyValue);
                    break;
                case "ReadSizeUnit":
                    result = (this.ReadSizeSpecify == TableEnumExternalSpecifyValue.SpecifyValue);
                    break;
                case "DateCache":
                    result = (this.DateCacheSpecify == TableEnumExternalSpecifyValue.SpecifyValue);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Answers the base class's per-property filter with calculatePropertyVisible, keyed on the
        /// descriptor's Name, so each case label must match a property name exactly.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            return this.calculatePropertyVisible(oProp.Name);
        }

        /// <summary>
        /// Builds the clauses in a fixed order: records, LOAD WHEN, the bad, discard and log files,
        /// character set, endianness, byte order mark, string sizes, READSIZE, DATE_CACHE and SKIP,
        /// each followed by a line break.
        /// </summary>
        public string GetScript()
        {
            StringBuilder result = new StringBuilder();

            // Any RecordLength other than DelimitedBy, Fixed or Variable, including the
            // DelimitedByNewLine default, falls through to the newline form.
            if (this.RecordLength == TableEnumExternalRecordLength.DelimitedBy)
            {
                result.AppendLine(string.Format(@"RECORDS DELIMITED BY {0}", this.RecordDelimiter));
            }
            else if (RecordLength == TableEnumExternalRecordLength.Fixed)
            {
                result.AppendLine(string.Format(@"RECORDS FIXED {0}", this.RecordLengthValue.ToString()));
            }
            else if (RecordLength == TableEnumExternalRecordLength.Variable)
            {
                result.AppendLine(string.Format(@"RECORDS VARIABLE {0}", this.RecordLengthValue.ToString()));
            }
            else
            {
                result.AppendLine(string.Format(@"RECORDS DELIMITED BY NEWLINE"));
            }

            if (!string.IsNullOrEmpty(this.LoadWhen.Trim()))
            {
                result.AppendLine(string.Format(@"LOAD WHEN {0}", this.LoadWhen.Trim()));
            }

            // A file clause needs its selector at SpecifyValue and both directory and name
            // non-blank; otherwise the NO form is written. Single quotes in the name are doubled:
            // directory DATA_DIR with name a'b.bad gives BADFILE DATA_DIR:'a''b.bad'. The
            // directory is inserted untrimmed and unquoted.
            if ((this.BadFile == TableEnumExternalSpecifyValue.SpecifyValue) && (!string.IsNullOrEmpty(this.BadFileDirectory.Trim()) && !string.IsNullOrEmpty(this.BadFileName.Trim())))
            {
                result.AppendLine(string.Format(@"BADFILE {0}:'{1}'", this.BadFileDirectory, this.BadFileName.Replace("'", "''")));
            }
            else
            {
                result.AppendLine(string.Format(@"NOBADFILE"));
            }

            // Same rule as the bad file: selector, non-blank directory and name, doubled quotes in
            // the name, or else NODISCARDFILE.
            if ((this.DiscardFile == TableEnumExternalSpecifyValue.SpecifyValue) && (!string.IsNullOrEmpty(this.DiscardFileDirectory.Trim()) && !string.IsNullOrEmpty(this.DiscardFileName.Trim())))
            {
                result.AppendLine(string.Format(@"DISCARDFILE {0}:'{1}'", this.DiscardFileDirectory, this.DiscardFileName.Replace("'", "''")));
            }
            else
            {
                result.AppendLine(string.Format(@"NODISCARDFILE"));
            }

            // Same rule again for the log file, falling back to NOLOGFILE.
            if ((this.LogFile == TableEnumExternalSpecifyValue.SpecifyValue) && (!string.IsNullOrEmpty(this.LogFileDirectory.Trim()) && !string.IsNullOrEmpty(this.LogFileName.Trim())))
            {
                result.AppendLine(string.Format(@"LOGFILE {0}:'{1}'", this.LogFileDirectory, this.LogFileName.Replace("'", "''")));
            }
            else
            {
                result.AppendLine(string.Format(@"NOLOGFILE"));
            }

            // Skipped when the value is DEFAULT in any case or is blank; otherwise the trimmed
            // value is written.
            if ((this.CharacterSet.Trim().ToUpper() != "DEFAULT") && (!string.IsNullOrEmpty(this.CharacterSet.Trim())))
            {
                result.AppendLine(string.Format(@"CHARACTERSET {0}", this.CharacterSet.Trim()));
            }

            // The two endian checks are independent ifs, so at most one of them matches a given
            // value.
            if (this.DataEndian == TableEnumExternalDataEdian.Little)
            {
                result.AppendLine(string.Format(@"DATA IS LITTLE ENDIAN"));
            }

            if (this.DataEndian == TableEnumExternalDataEdian.Big)
            {
                result.AppendLine(string.Format(@"DATA IS BIG ENDIAN"));
            }

            // As with endianness, a byte order mark value other than Check or NoCheck produces no
            // line.
            if (this.ByteOrderMark == TableEnumExternalByteOrderMark.Check)
            {
                result.AppendLine(string.Format(@"BYTE ORDER MARK CHECK"));
            }

            if (this.ByteOrderMark == TableEnumExternalByteOrderMark.NoCheck)
            {
                result.AppendLine(string.Format(@"BYTE ORDER MARK NOCHECK"));
            }

            // STRING SIZES is written only for Bytes or Character.
            if (this.StringSizesIn == TableEnumExternalStringSizesIn.Bytes)
            {
                result.AppendLine(string.Format(@"STRING SIZES ARE IN BYTES"));
            }

            if (this.StringSizesIn == TableEnumExternalStringSizesIn.Character)
            {
                result.AppendLine(string.Format(@"STRING SIZES ARE IN CHARACTERS"));
            }


            if (this.ReadSizeSpecify == TableEnumExternalSpecifyValue.SpecifyValue)
            {
                // The size is always written in kilobytes; for example, ReadSize 2 with Megabyte
                // gives READSIZE 2048.
                result.AppendLine(string.Format(@"READSIZE {0}", this.convertToKilobytes(this.ReadSize, this.ReadSizeUnit).ToString()));
            }

            if (this.DateCacheSpecify == TableEnumExternalSpecifyValue.SpecifyValue)
            {
                result.AppendLine(string.Format(@"DATE_CACHE  {0}", this.DateCache.ToString()));
            }


            // Written unconditionally, so SKIP 0 appears when no rows are to be skipped.
            result.AppendLine(string.Format(@"SKIP  {0}", this.Skip.ToString()));

            return result.ToString();
        }

        /// <summary>
        /// Returns kilobytes. Megabyte multiplies by 1024 and Gigabyte by 1048576, so 3 gigabytes
        /// gives 3145728. Any other unit returns the value unchanged. Gigabyte values of 2048 or
        /// more exceed the int range.
        /// </summary>
        private int convertToKilobytes(int sizeValue, EnumStorageUnit unit)
        {
            if (unit == EnumStorageUnit.Megabyte)
            {
                return sizeValue * 1024;
            }
            else if (unit == EnumStorageUnit.Gigabyte)
            {
                return sizeValue * 1048576;
            }
            else
            {
                return sizeValue;
            }
        }

    }

}
