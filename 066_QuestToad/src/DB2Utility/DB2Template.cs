/*
 * Builds DB2 utility TEMPLATE control statements for z/OS datasets from named templates held in a
 * repository. ProcessTemplate takes a tablespace or index state object and reads the template's
 * attributes through that object's GetMemberTemplateMember. It then calls SubstituteMaskValues,
 * which turns the DSN mask's ampersand tokens into a concrete dataset name and checks it against
 * the 44-character and 8-character-qualifier limits. The statement is then assembled from the
 * model DCB, unit, disposition (defaulted from a utility-by-DD-type table), space, LIMIT and GDG
 * clauses, and may be followed by a second statement for the LIMIT overflow template.
 * ProcessTemplateINDDN builds a simpler statement for an existing input dataset, and a static
 * counter shared by every instance numbers the generated DD names.
 */
using System;
using System.Collections.Generic;

using IBM.Data.DB2;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Quest.Toad.DB2Utility
{
    /// <summary>
    /// Provides loading and accessing of DB2 Templates from the repository
    /// </summary>
    public class DB2Template : IDisposable
	{
        #region Static data members
        /// <summary>
        /// Shared by all instances: each DD name made by ProcessTemplate, ProcessTemplateINDDN or a
        /// LIMIT overflow takes the current value and then increments it, and the &amp;SEQ token
        /// reads it. As a short it wraps to -32768 after 32767 in the default unchecked context.
        /// </summary>
        private static short gvsSeqNbr = 0;
        #endregion

        #region data members
        /// <summary>
        /// Created in the constructor; it is the only thing Dispose releases.
        /// </summary>
        private readonly DB2DataAdapter adapter;
        /// <summary>
        /// Backing field for both Device and DeviceType, so setting either one changes the other.
        /// </summary>
        private string m_strDeviceType;
        private string m_strModelDCB;
        /// <summary>
        /// Written as a GDGLIMIT clause only when greater than zero.
        /// </summary>
        private short m_sGDGLimit;
        private string utilName;
        /// <summary>
        /// Read for the Reverse setting during mask substitution and for the StatementDelimiter
        /// appended after each statement.
        /// </summary>
        private readonly IDB2UtilityParams DB2UtilParms;
        /// <summary>
        /// ProcessTemplate clears both and then sets one of them or throws; SubstituteMaskValues
        /// and GetLimitTemplateStmt read TS when it is set and otherwise IX.
        /// </summary>
        private ITablespaceState TS;
        private IIndexState IX;
        /// <summary>
        /// False from the constructor; a caller must set it before ProcessTemplate for the LIMIT
        /// fields to be read and for the LIMIT clause and overflow statement to be produced.
        /// </summary>
        public bool bSupportLimit;
        public bool bRepoHasNewColumns;
        #endregion

        #region Properties
        /// <summary>
        /// The finished text: one TEMPLATE statement ending in the statement delimiter, possibly
        /// followed by the overflow template's statement.
        /// </summary>
        public string TemplateStmt { get; set; }
        
        public UtilityInd UtilType { get; set; }

        /// <summary>
        /// The fixed prefix followed by the shared counter value taken when the statement was
        /// built.
        /// </summary>
        public string DDName { get; set; }

        public string Name { get; set; }

        public string Device
        {
            get { return m_strDeviceType; }
            set { m_strDeviceType = value; }
        }
        
        public string ModelDCB
        {
            get { return m_strModelDCB; }
            set { m_strModelDCB = value; }
        }
        
        public short GdgLimit
        {
            get { return m_sGDGLimit; }
            set { m_sGDGLimit = value; }
        }
        
        public short PartNbr { get; set; }
        
        /// <summary>
        /// LIMIT clause inputs, reset by ProcessTemplate and filled from the repository only when
        /// bSupportLimit is set; LimitNew names the overflow template.
        /// </summary>
        public long LimitMax { get; set; }
        
        public string LimitUnit { get; set; }
        
        public string LimitNew { get; set; }
        
        /// <summary>
        /// DD name of the overflow template, drawn from the shared counter right after this
        /// template's DDName and referenced inside the LIMIT clause.
        /// </summary>
        public string LimitNewDDname { get; set; }
        
        public short SeqNbr { get; set; }

        /// <summary>
        /// Used only by the &amp;SSID, &amp;UNIQ and &amp;USERID tokens; when it is null those
        /// tokens stay in the mask. Dispose does not release it.
        /// </summary>
        private DB2Connection dbConnection;
        public DB2Connection Connection
        {
            get => dbConnection;

            set => dbConnection = value;
        }
        
        /// <summary>
        /// Backing field of SpaceName; SubstituteMaskValues writes it directly in some branches and
        /// through the property in one, with the same effect.
        /// </summary>
        private string spaceName;
        
        // Used for substituting tokens in mask statments
        public string SpaceName
        {
            get { return spaceName; }
            set { spaceName = value; }
        }
        
        public string TBCreator { get; set; }

        public string TBName { get; set; }

        public string ICType { get; set; }

        /// <summary>
        /// Set in the constructor to the utility's enum name; used in error messages and, cut to 8
        /// characters, for the &amp;UTILNAME token.
        /// </summary>
        public string UtilName
        {
            get { return utilName; }
            set { utilName = value; }
        }

        /// <summary>
        /// Selects the disposition defaults column in GetDefaultDisp and supplies the text for the
        /// &amp;DDTYPE token.
        /// </summary>
        public DB2DDType_ZOS DDType { get; set; }

        public bool SubDSN { get; set; }

        /// <summary>
        /// Value for the &amp;UTILID token; when null, a fixed default name is substituted instead.
        /// </summary>
        public string UtilID { get; set; }

        /// <summary>
        /// Result of SubstituteMaskValues, upper-cased; ProcessTemplate builds a statement only
        /// when it is non-null.
        /// </summary>
        public string DSN { get; set; }

        /// <summary>
        /// Dataset name pattern read from the repository: dot-separated qualifiers in which tokens
        /// begin with an ampersand.
        /// </summary>
        public string DSNMask { get; set; }

        /// <summary>
        /// Held as one-letter codes from the repository or the defaults table until GetDefaultDisp
        /// expands them to DISP keywords; a single space means no value.
        /// </summary>
        public string DispStatus { get; set; }

        public string DispNormal { get; set; }

        public string DispAbnormal { get; set; }

        public string DeviceType
        {
            get { return m_strDeviceType; }
            set { m_strDeviceType = value; }
        }

        /// <summary>
        /// D selects disk space clauses and T tape clauses in GetSpace; any other value yields no
        /// space clause.
        /// </summary>
        public string UnitType { get; set; }

        /// <summary>
        /// Primary and secondary quantities, written as SPACE (PQTY,SQTY) followed by SpaceUnit
        /// when PQTY is positive.
        /// </summary>
        public long PQTY { get; set; }

        public long SQTY { get; set; }

        public long MaxPrimary { get; set; }

        /// <summary>
        /// Used for PCTPRIME, PCTSECND, MAXPRIME and NBRSECND only when PQTY is not positive, and
        /// each is written only when above zero.
        /// </summary>
        public short PctPrimary { get; set; }

        public short PctSecondary { get; set; }

        /// <summary>
        /// ProcessTemplate does not assign NbrSecondary or DevCount, so they hold whatever a caller
        /// set, zero by default.
        /// </summary>
        public short NbrSecondary { get; set; }

        public string SpaceUnit { get; set; }

        public string Compress { get; set; }

        public string JES3DD { get; set; }

        /// <summary>
        /// True unless the repository STACK value is exactly N; when true, GetSpace adds STACK YES
        /// for tape.
        /// </summary>
        public bool Stack { get; set; }

        public short DevCount { get; set; }
        #endregion

        /// <summary>
        /// Substitute the mask values that have been selected for each DSNMASK
		/// substitutable keywords (% tokens) in the mask and validate for
		/// maximum length of 44 standard, 54 extended
        /// </summary>
        /// <returns></returns>
        public bool SubstituteMaskValues()
        {

            // Resolves the context values the tokens need, substitutes each token in the mask,
            // normalises the result into DSN and validates it. It reads TS or IX, so
            // ProcessTemplate must have set one of them first, and the returned flag is false only
            // when ValidateDSN rejects the name.
            bool transOK = true;

            // Working copy: replacements are applied to this whole string while the loop walks the
            // elements split from the original mask.
            string old_mask = DSNMask;
            string dbName = null;

            String timeval;

            // Captured once so that every time-based token in one name comes from the same
            // instant.
            DateTime date = DateTime.Now;
            // Three-digit milliseconds; &TIME uses only its last digit and &UNIQ uses all three.
            String dateVar = date.ToString("fff");  // To get milliseconds

            if (TS != null)
            {
                string currentDBAttribute;
                // With Reverse set, the old object's names are used; otherwise the new object's
                // names are used.
                if (DB2UtilParms.Reverse == ReverseToBackup.Yes)
                {
                    currentDBAttribute = TS.Old.Database;
                    spaceName = TS.Old.Name;
                }
                else
                {
                    currentDBAttribute = TS.New.Database;
                    SpaceName = TS.New.Name;
                }

                dbName = currentDBAttribute;
                
                // Table tokens come from the first table of the tablespace, and become empty when
                // it has no tables.
                if (TS.Tables.Count > 0)
                {
                    TBCreator = TS.Tables[0].New.SchemaName;
                    TBName = TS.Tables[0].New.Name;
                }
                else
                {
                    TBCreator = string.Empty;
                    TBName = string.Empty;
                }
            }
            else /* STATE obj is for Index space */
            {
                string currentDBAttribute;
                if (DB2UtilParms.Reverse == ReverseToBackup.Yes)
                {
                    currentDBAttribute = IX.Old.IndexSpaceDB;
                    spaceName = IX.Old.IndexSpace;
                }
                else
                {
                    currentDBAttribute = IX.New.IndexSpaceDB;
                    spaceName = IX.New.IndexSpace;
                }

                dbName = currentDBAttribute;

                // For an index, the table tokens come from the indexed table's new names.
                if (IX.Table != null)
                {
                    TBCreator = IX.Table.New.SchemaName;
                    TBName = IX.Table.New.Name;
                }
                else
                {
                    TBCreator = string.Empty;
                    TBName = string.Empty;
                }
            }

            // Example: the mask &DB.&TS.X&IC splits into the elements &DB, &TS and X&IC.
            string[] maskelements = old_mask.Split('.');
            string key;

            for (int i = 0; i <= maskelements.GetUpperBound(0); ++i)
            {
                                //--- add toad prefix for mask element unique to Toad
                if (maskelements[i].Contains("&"))
                {
                    // When text comes before the ampersand, the key is only the part from the
                    // ampersand on, and the leading text stays in the mask.
                    if (maskelements[i].IndexOf("&") > 0)
                    {
                        key = maskelements[i].Substring(maskelements[i].IndexOf("&")); 
                    }
                    else
                    {
                        key = maskelements[i]; 
                    }

                    // MarkandSetNodes checks this following element to decide whether the value
                    // must be joined to it.
                    string nextElement = (i < maskelements.GetUpperBound(0)) ? maskelements[i + 1] : string.Empty;

                    // Keys not listed go to default and stay in the mask for the cleanup after the
                    // loop.
                    switch (key)
                    {
                        case "&DT":
                        case "&DATE":

                            // The short date follows the current culture. Its parts are split on
                            // slash, dot or dash, the part equal to the year is cut to its last
                            // two digits, and each other part is padded to two digits in the
                            // culture's order. Under a month/day/year culture, month 3 and day 7
                            // give 0307 followed by the two-digit year.
                            string dateVal = date.ToShortDateString();
                            string[] dateValComponents = dateVal.Split('/', '.', '-');
                            string dsnSafeString = string.Empty;

                            foreach (string component in dateValComponents)
                            {
                                if (component == date.Year.ToString())
                                {
                                    if (date.Year.ToString().Length > 2)
                                        dsnSafeString += date.Year.ToString().Substring(2);
                                }
                                else
                                {
                                    dsnSafeString += component.PadLeft(2, '0');
                                }
                            }

                            old_mask = MarkandSetNodes(nextElement, old_mask, key, dsnSafeString);
                            continue;
                        case "&YEAR":
                        case "&YE":
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, date.Year.ToString());
                            continue;
                        case "&DB":
                        case "&DBNAME":
                            // Without a database name the token is left in place for the cleanup.
                            if (dbName == null)
                                continue;
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, dbName);
                            continue;
                        case "&DDTYPE":
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, DDType.ToString());
                            continue;
                        case "&DA":
                        case "&DAY":
                            // Day, hour, minute, month and second are written without zero
                            // padding, so the 5th gives 5; hour uses the 24-hour clock.
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, date.Day.ToString());
                            continue;
                        case "&HO":
                        case "&HOUR":
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, date.Hour.ToString());
                            continue;
                        case "&IC":
                        case "&ICTYPE":
                            // The copy type, location and backup tokens take fixed single letters
                            // that do not depend on the object.
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, "F");
                            continue;
                        case "&IS":
                        case "&IXSPACE":
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, SpaceName);
                            continue;
                        case "&JU":
                        case "&JDATE":
                            //---------------------------------
                            // 2 numeric char representation of year
                            // concatenated with trailing 3 numeric
                            // char representation of Julian Day
                            //---------------------------------
                            timeval = (date.Year % 100).ToString("00");
                            timeval += date.DayOfYear.ToString("000");
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, timeval);
                            continue;
                        case "&JD":
                        case "&JDAY":
                            // Day of year without padding, so day 5 gives 5, unlike the three
                            // digits used by &JDATE.
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, date.DayOfYear.ToString());
                            continue;
                        case "&JO":
                        case "&JOBNAME":
                            // Job and step names are fixed literals.
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, "TOADJ");
                            continue;
                        case "&LR":
                        case "&LOCREM":
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, "L");
                            continue;
                        case "&MI":
                        case "&MINUTE":
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, date.Minute.ToString());
                            continue;
                        case "&MO":
                        case "&MONTH":
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, date.Month.ToString());
                            continue;
                        case "&PB":
                        case "&PRIBAC":
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, "P");
                            continue;
                        case "&SC":
                        case "&SECOND":
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, date.Second.ToString());
                            continue;
                        case "&SQ":
                        case "&SEQ":
                            // Reads the counter after ProcessTemplate has taken DDName from it. If
                            // DDName ends in 7 the token gives 8, or 9 when a LIMIT DD name was
                            // also drawn.
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, gvsSeqNbr.ToString());
                            continue;

                        case "&SS":
                        case "&SSID":
                            if (Connection == null) 
                                continue;
                            {
                                // The subsystem id is the value of the DATABASE keyword in the
                                // upper-cased connection string, up to the next semicolon or the
                                // end, trimmed. For Server=h:446;Database=dsna;UID=u it gives
                                // DSNA.
                                string connectionString = Connection.ConnectionString.ToUpperInvariant();
                                int startingIndex = connectionString.IndexOf('=', connectionString.IndexOf("DATABASE")) + 1;
                                string cleanedStr = connectionString.Substring(startingIndex).TrimStart(' ');
                                int endIndex = cleanedStr.IndexOf(';');
                                if (endIndex == -1)
                                    endIndex = cleanedStr.Length;
                                old_mask = MarkandSetNodes(nextElement, old_mask, key,
                                    cleanedStr.Substring(0, endIndex).Trim());
                            }
                            continue;
                        case "&ST":
                        case "&STEPNAME":
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, "TOADS");
                            continue;
                        case "&TBCR":
                        case "&TBCRTR":
                            if (TBCreator == null)
                                continue;
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, TBCreator);
                            continue;
                        case "&TBNM":
                        case "&TBNAME":
                            // A non-empty table name is substituted normally.
                            if (TBName != null && TBName != string.Empty)
                            {
                                old_mask = MarkandSetNodes(nextElement, old_mask, key, TBName);
                            }
                            else
                            {
                                // With no table name, only the key followed by two dots is
                                // matched, and the null value removes that text. A key not
                                // followed by two dots stays in the mask for the cleanup.
                                old_mask = MarkandSetNodes(nextElement, old_mask, key + "..", null);
                            }
                            continue;
                        case "&TI":
                        case "&TIME":
                            // The hhmmss format uses the 12-hour clock and is followed by one
                            // millisecond digit, giving seven digits: 14:05:09.123 gives 0205093.
                            old_mask = MarkandSetNodes(nextElement, old_mask, key,
                                date.ToString("hhmmss") + dateVar.Substring(2)); // dateVar substring for msecs
                            continue;
                        case "&TS":
                        case "&TSNAME":
                        case "&TBSPACE":
                        case "&SN":
                        case "&SPNAME":
                            // All five spellings take the table space or index space name chosen
                            // above, as &IXSPACE does.
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, SpaceName);
                            continue;
                        case "&UQ":
                        case "&UNIQ":
                            // As with &SSID and &USERID, the token is left in place when there is
                            // no connection. For server major version 8 or lower the token is left
                            // in place.
                            if (Connection == null || Connection.ServerMajorVersion <= 8) //--- V9
                                continue;
                            // Example: 45 milliseconds gives B045.
                            old_mask = MarkandSetNodes(nextElement, old_mask, key,
                                "B" + dateVar); 
                            continue;
                        case "&US":
                        case "&USERID":
                            if (Connection == null)
                                continue;
                            old_mask = MarkandSetNodes(nextElement, old_mask, key, Connection.UserId);
                            continue;
                        case "&UT":
                        case "&UTILID":
                            if (UtilID != null)
                            {
                                old_mask = MarkandSetNodes(nextElement, old_mask, key, UtilID);
                            }
                            else
                            {
                                old_mask = MarkandSetNodes(nextElement, old_mask, key, "TOADUTIL");
                            }
                            continue;
                        case "&UN":
                        case "&UTILNAME":
                            // Only 8 chars allowed, on z/OS side
                            if (UtilName.Length > 8)
                                old_mask = MarkandSetNodes(nextElement, old_mask, key,
                                    UtilName.Substring(0, 8));
                            else
                                old_mask = MarkandSetNodes(nextElement, old_mask, key, UtilName);
                            continue;
                        default:
                            continue;
                    }// End Switch
                }//End IF
            } // end for
            
            // Clean up, in case there are unsubstitutable tokens
            old_mask = old_mask.Replace("toad*.", "");
            // Collapses doubled dots left where a token was removed, so A..B becomes A.B, in a
            // single pass.
            DSN = old_mask.Replace("..", ".");

            if (old_mask.Contains("&"))
            {
                // Splitting on the ampersand leaves the text before the first token in element 0,
                // which the loop keeps unchanged.
                string[] dsnParts = DSN.Split('&');
                for (int j = 1; j <= dsnParts.GetUpperBound(0); ++j)
                {
                    // Each piece after an '&' is a leftover token; the text up to its first '.' is
                    // the token name, and it is rewritten as "&NAME." so it survives as a symbolic
                    // reference. A piece with no '.' is taken whole as the token name.
                    int dotIndex = dsnParts[j].IndexOf('.');
                    string token = dotIndex == -1 ? dsnParts[j] : dsnParts[j].Substring(0, dotIndex);
                    dsnParts[j] = dsnParts[j].Replace(token, "&" + token + ".");
                }

                // Rejoins the pieces with no separator, since each rewritten token already carries
                // its ampersand.
                DSN = null;
                foreach (string part in dsnParts)
                {
                    DSN += part;
                }
            }

            // Trim removes dots at both ends, not only the trailing one: .A.B. becomes A.B.
            if (DSN.EndsWith("."))
                DSN = DSN.Trim('.');

            // Remove any remaining '_'s as they are not valid in DSN's
            // and also COULD mess up the parsing later:
            DSN = DSN.Replace("_", "$");
            // Also remove any embedded '"'s 
            DSN = DSN.Replace("\"", "");
            // Upper-casing comes after all replacements, so it applies to substituted values too.
            DSN = DSN.ToUpper();
            // A rejected name stays in DSN; only the returned flag reports the failure.
            if (ValidateDSN() == false)
                transOK = false;
            return transOK;
        }
        
        /// <summary>
        /// Puts together the sub parameters for template
        /// mask elements, if not already in SPACE=(,) form
        /// </summary>
        /// <param name="element"></param>
        /// <param name="mask"></param>
        /// <param name="key"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        private string MarkandSetNodes(string element, string mask, string key, string val)
        {
            // get the next element of the template if it doesn't start with an &
            // Flag can be marked THEN set to either the future element thats added to the val string
            // OR set to the val of the flag which is an unmarked mask element that still needs substitution
            if ( element.StartsWith( "&" ) )
            {
                // This is an element mask wthat is un evaluated
                // add it to the list but flag it for toad processing
                mask = mask.Replace( key, val+"toad*" );
            }
            else
            {
                // The next element is literal or empty, so the key is replaced everywhere in the
                // mask by the value alone, and a null value deletes the key. In the other branch
                // the value carries a marker, so the cleanup in SubstituteMaskValues can drop the
                // dot that joins it to the next token.
                mask = mask.Replace( key, val );
            }

            return mask;

        }

        /// <summary>
        /// Sets up the TemplateStmt for an existing input dataset,
        /// using a (0) generation for GDG dataset names
        /// </summary>
        /// <param name="DB2UtilParms"></param>
        /// <param name="filename"></param>
        public void ProcessTemplateINDDN(IDB2UtilityParams DB2UtilParms, string filename)
        {
            // Each call uses up a counter value even when filename is null or empty; in that case
            // TemplateStmt is left as it was.
            DDName = "TOAD" + gvsSeqNbr.ToString();
            ++gvsSeqNbr;
            if (!string.IsNullOrEmpty(filename))
            {
                // Only a name quoted at both ends is checked for a generation; an unquoted name is
                // used as given.
                string tempFilename = filename.Trim();
                // Filenames with a GDG generation have to have a (0) or (+1) if 
                // they're inside templates. First, need to see if there's already
                // a generation component!
                if (tempFilename[0] == '\'' && tempFilename[tempFilename.Length - 1] == '\'')
                {
                    // Example: 'A.B.GDG(-1)' has one parenthesis pair around an integer, so it
                    // becomes 'A.B.GDG(0)'. A name whose parentheses hold non-numeric text is left
                    // alone.
                    int openParen = -1, closeParen = -1;

                    GetGdgParenIndexes(tempFilename, out openParen, out closeParen);

                    if (openParen != -1 && closeParen != -1
                        && int.TryParse(tempFilename.Substring(openParen + 1, closeParen - openParen - 1), out _))
                    {
                        tempFilename = tempFilename.Remove(openParen, closeParen - openParen + 1);
                        filename = tempFilename.Insert(openParen, "(0)");
                    }
                }
                // filename is the original argument unless the generation was rewritten, in which
                // case it is the trimmed, rewritten name.
                TemplateStmt = "TEMPLATE " + DDName + " DSN " + filename;
                // Input datasets are opened shared and kept in both the normal and the abnormal
                // case.
                TemplateStmt += "\r\n DISP (SHR,KEEP,KEEP)";
                TemplateStmt += DB2UtilParms.StatementDelimiter;
            }
        }

        /// <summary>
        /// Sets openParen to the only '(' in filename and closeParen to the only ')' at or after
        /// it. Both are -1 when there is no '(' or more than one, and closeParen alone is -1 when
        /// there is no ')' or more than one.
        /// </summary>
        private void GetGdgParenIndexes(string filename, out int openParen, out int closeParen)
        {
            openParen = closeParen = -1;

            for (int i = 0; i < filename.Length; ++i)
            {
                // IndexOf moves i to the next '(' so that only parentheses are visited; the loop's
                // ++i then continues the search past it.
                i = filename.IndexOf('(', i);
                if (i == -1)
                {
                    if (openParen != -1) { break; }
                    openParen = closeParen = -1;
                    return;
                }

                // A second '(' makes the generation ambiguous, so no indexes are returned.
                if (openParen != -1)
                {
                    openParen = closeParen = -1;
                    return;
                }
                openParen = i;
            }
            // The search for ')' starts at the '(' so that a ')' before it is not counted.
            for (int i = openParen; i < filename.Length; ++i)
            {
                i = filename.IndexOf(')', i);
                if (i == -1)
                {
                    if (closeParen != -1) { break; }
                    closeParen = -1;
                    return;
                }

                if (closeParen != -1)
                {
                    closeParen = -1;
                    return;
                }
                closeParen = i;
            }
        }

        /// <summary>
        /// Retrieves the template repository entry and sets this
        /// classes properties based on the repository value.  It then sets
        /// up the TemplateSTmt.  This also checks to see if the repository has 
        /// limit space data and grabs these settings if applicable
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="type"></param>
        /// <param name="Template"></param>
        /// <param name="ddtype"></param>
        public void ProcessTemplate(object obj, ObjectTypeInd type, string Template, DB2DDType_ZOS ddtype)
        {
			// Order matters: the state object must be set before SubstituteMaskValues and
			// GetLimitTemplateStmt read it, the repository values must be loaded before the mask
			// is substituted, and DSN must exist before the statement is assembled.
			TS= null;
			IX = null;
			if (type == ObjectTypeInd.Tablespace)
            {
				TS = (ITablespaceState) obj;
            }
			else if (type == ObjectTypeInd.Index)
            {
				IX = (IIndexState) obj;
            }
			else
            {
				throw new ApplicationException(string.Format( "Invalid object type for Process Template method.  Object type = {0}", type.ToString()));
            }

            // DDName is drawn before any lookup, so a call that later throws still advances the
            // counter.
            DDName = "TOAD" + gvsSeqNbr.ToString();
            ++gvsSeqNbr;

            // SYSUT1 needs no repository lookup and produces a minimal statement.
            if (Template == "SYSUT1")
            {
                TemplateStmt = "TEMPLATE " + DDName + " DSN SYSUT1 " + DB2UtilParms.StatementDelimiter;
                return;
            }

			IDictionary<string,string> values = null;
			if (type == ObjectTypeInd.Tablespace) 
            {
				// The returned dictionary is keyed by the upper-case column names read below.
				values = TS.GetMemberTemplateMember(Template);
				
			}
			else
			{
				values = IX.GetMemberTemplateMember(Template);
			}

			// A null result is treated as the repository being absent; a result with one entry or
			// none is treated as the template not being found, handled further down.
			if (values == null)
            {
				throw new DatasetsRepositoryNotInstalled(Template);
            }

            if (values.Count > 1)
            {
                try
                {
                    Name = Template;
                    // A missing key throws KeyNotFoundException from the indexer, and that
                    // exception reaches the caller.
                    this.DSNMask = values["DSNMASK"];

                    DispStatus = values["DISPSTATUS"];
                    DispNormal = values["DISPNORMAL"];
                    DispAbnormal = values["DISPABNORMAL"];

                    DeviceType = values["DEVICETYPE"];
                    SpaceUnit = values["SPACEUNIT"];
                    // int.Parse throws on non-numeric PQTY or SQTY; unlike the fields below, these
                    // are not rewrapped with a message.
                    this.PQTY = int.Parse(values["PQTY"]);
                    this.SQTY = int.Parse(values["SQTY"]);
                    UnitType = values["UNITTYPE"];
                    ModelDCB = values["MODELDCB"];
                    try
                    {
                        GdgLimit = short.Parse(values["GDGLIMIT"]);
                    }
                    catch (Exception e) 
                    {
                        throw new ApplicationException(String.Format("GDGLIMIT in QUEST.QCTEMPLATE_REPO200 must be Int16 but = '{0}'", values["GDGLIMIT"]), e);
                    }
                    try 
                    {
                        PctPrimary = short.Parse(values["PCTPRIMARY"]);
                    } 
                    catch (Exception e) 
                    {
                        throw new ApplicationException(String.Format("PCTPRIMARY in QUEST.QCTEMPLATE_REPO200 must be Int16 but = '{0}'", values["PCTPRIMARY"]), e);
                    }
                    try 
                    {
                        PctSecondary = short.Parse(values["PCTSECONDARY"]);
                    } 
                    catch (Exception e) 
                    {
                        throw new ApplicationException(String.Format("PCTSECONDARY in QUEST.QCTEMPLATE_REPO200 must be Int16 but = '{0}'", values["PCTSECONDARY"]), e);
                    }
                    try 
                    { 
                        this.MaxPrimary = int.Parse(values["MAXPRIMARY"]);
                    }
                    catch (Exception e)
                    {
                        throw new ApplicationException( String.Format("MAXPRIMARY  must be Int32 but = '{0}'", values["MAXPRIMARY"]), e);
                    }
                    
                    // Any value other than exactly N, including an empty one, counts as stacking.
                    this.Stack = !string.Equals(values["STACK"], "N");
                    this.JES3DD = values["JES3DD"];
                    this.Compress = values["TRTCH"];
                    DDType = ddtype;
                    // Clears values left from an earlier template on this instance, so the LIMIT
                    // output reflects only the current one.
                    PartNbr = 0;
                    SeqNbr = 0;
                    LimitMax = 0;
                    LimitUnit = "";
                    LimitNew = "";
                    LimitNewDDname = "";

                    if (bSupportLimit)
                    {
                        try
                        {
                            // NotDBNullInt32 turns an empty or DBNull value into 0, which
                            // suppresses the LIMIT clause in GetLimit.
                            LimitMax = NotDBNullInt32(values["LIMITMAX"]);
                        }
                        catch (Exception e)
                        {
                            throw new ApplicationException( String.Format( "LIMITMAX  must be Int32 but = '{0}'", values["LIMITMAX"]), e);
                        }

                        LimitUnit = NotDBNullChar(values["LIMITUNIT"]);
                        LimitNew = NotDBNullChar(values["LIMITNEW"]);
                        // The overflow DD name is drawn right after DDName: if DDName ends in 7,
                        // this one ends in 8.
                        LimitNewDDname = "TOAD" + gvsSeqNbr.ToString();
                        ++gvsSeqNbr;
                    }

                }
                catch (Exception e)
                {
                    throw e;
                }
                // Fills DSN from DSNMask; the validity flag is not used here, so the statement is
                // built even for a name over the limits.
                bool transOK = SubstituteMaskValues();
            }
            else
            {
                throw new Exception(utilName + " utility generation did not find template \"" + Template + "\" in the template repository.");
            }

            // Assembly order: DSN, MODELDCB, UNIT, DISP, space, LIMIT, GDGLIMIT, then the
            // delimiter.
            if (DSN != null)
            {
                TemplateStmt = "TEMPLATE " + DDName + " DSN " + DSN;
                TemplateStmt += GetModelDcb();
    
                // The following is needed for older (QA) databases:
                if (Device != "")
                    TemplateStmt = TemplateStmt + "\r\n UNIT " + Device;


                // Fills empty disposition codes from the defaults table and expands the letters to
                // keywords before they are tested and written.
                GetDefaultDisp();
                // The clause is left out only when all three parts are a single space, the blank
                // value the defaults table supplies.
                if ((DispStatus != " ") || (DispNormal != " ") || (DispAbnormal != " "))
                    TemplateStmt += "\r\n DISP (" + DispStatus
                         + "," + DispNormal + "," + DispAbnormal + ")";
                TemplateStmt += GetSpace();
                TemplateStmt += GetLimit();                
                TemplateStmt += GetGdgLimit();
                TemplateStmt += DB2UtilParms.StatementDelimiter;
                // The overflow template's text is appended after this statement's delimiter, so
                // the template that names it in LIMIT comes first. It reads the repository through
                // TS, or through IX for an index.
                TemplateStmt += GetLimitTemplateStmt(TS);
            }
        }

        /// <summary>
        /// Example: LimitMax 500, LimitUnit M and an overflow DD name ending in 8 give LIMIT (500
        /// MB, that name). A unit starting with neither G nor M is written as CYL.
        /// </summary>
        private string GetLimit()
        {
            string s = "";
            string LUnit = "CYL";

            if (bSupportLimit)
            {
                if ((LimitMax > 0) && (LimitUnit.Length > 0) && (LimitNew.Length > 0))
                {
                    if (LimitUnit.StartsWith("G"))
                    {
                        LUnit = "GB";
                    }
                    else if (LimitUnit.StartsWith("M"))
                    {
                        LUnit = "MB";
                    }
                    s = "\r\n LIMIT (" + LimitMax.ToString() + " " + LUnit + ", " + LimitNewDDname + ")";
                }
            }
            return s;
        }

        /// <summary>
        /// A null or empty ModelDCB adds nothing.
        /// </summary>
        private string GetModelDcb()
        {
            string stmtFormattedModelDcb = string.Empty;
            
            if (!string.IsNullOrEmpty(ModelDCB))
            {
                stmtFormattedModelDcb = "\r\n MODELDCB " + ModelDCB;
            }
            return stmtFormattedModelDcb;
        }

        /// <summary>
        /// Example: GdgLimit 5 adds GDGLIMIT (5); zero or a negative value adds nothing.
        /// </summary>
        private string GetGdgLimit()
        {
            string s = string.Empty;

            if (GdgLimit>0)
            {
                s = "\r\n GDGLIMIT (" + GdgLimit.ToString() + ")";
            }
            return s;
        }



        /// <summary>
        /// Builds the statement for the overflow template named by LimitNew, under LimitNewDDname.
        /// Unlike the main template, its DSNMASK is written as stored with no token substitution,
        /// VOLUMES is added from DSVOLSER, and STACK becomes YES only for Y and NO for any other
        /// non-empty value. It reads through state when that is given, otherwise through IX.
        /// </summary>
        private string GetLimitTemplateStmt(ITablespaceState state)
        {
            string s = "";

            if (bSupportLimit)
            {
                if (LimitNew.Length > 0)
                {

                    IDictionary<string, string> values = state != null
                        ? state.GetMemberTemplateMember(LimitNew)
                        : IX.GetMemberTemplateMember(LimitNew);
                    // A missing repository throws here as in ProcessTemplate; a found but empty
                    // result throws the not-found exception below.
                    if (values == null)
                        throw new DatasetsRepositoryNotInstalled();
                    if (values.Count > 1)
                    {
                        string mDSNMask = values["DSNMASK"].ToString();

                        string mDispStatus = values["DISPSTATUS"].ToString();
                        string mDispNormal = values["DISPNORMAL"].ToString();
                        string mDispAbnormal = values["DISPABNORMAL"].ToString();

                        string mDeviceType = values["DEVICETYPE"].ToString();
                        string mSpaceUnit = values["SPACEUNIT"].ToString();
                        // Unlike ProcessTemplate, these parses are not wrapped, so a non-numeric
                        // value throws a bare FormatException.
                        long mPQTY = int.Parse(values["PQTY"]);
                        long mSQTY = int.Parse(values["SQTY"]);
                        string mUnitType = values["UNITTYPE"].ToString();
                        short mPctPrimary = short.Parse(values["PCTPRIMARY"]);
                        short mPctSecondary = short.Parse(values["PCTSECONDARY"]);
                        long mMaxPrimary = int.Parse(values["MAXPRIMARY"]);
                        short mNbrSecondary = short.Parse(values["NBRSECONDARY"]);
                        short mDevCount = short.Parse(values["UNITCOUNT"]);
                        string mStack = values["STACK"].ToString();
                        string mJES3DD = values["JES3DD"].ToString();
                        string mCompress = values["TRTCH"].ToString();
                        string mVolSer = values["DSVOLSER"].ToString();

                        s = "TEMPLATE " + LimitNewDDname + " DSN " + mDSNMask;
                        if (mDeviceType != "")
                            s = s + "\r\n UNIT " + mDeviceType;
                        if ((mDispStatus != "") || (mDispNormal != "") ||
                            (mDispAbnormal != ""))
                            s = s + "\r\n DISP (" + mDispStatus +
                                "," + mDispNormal + "," + mDispAbnormal + ")";
                        if (mVolSer != "")
                            s = s + "\r\n VOLUMES (" + mVolSer + ")";

                        string s2 = "";

                        if (mUnitType == "D")
                        {
                            if (mPQTY > 0)
                                s2 = "\r\n SPACE (" + mPQTY + "," + mSQTY + ") "
                                   + mSpaceUnit;
                            else
                            {
                                if (mPctPrimary > 0)
                                    s2 = s2 + "\r\n PCTPRIME " + mPctPrimary;
                                if (mPctSecondary > 0)
                                    s2 = s2 + "\r\n PCTSECND " + mPctSecondary;
                                if (mMaxPrimary > 0)
                                    s2 = s2 + "\r\n MAXPRIME " + mMaxPrimary;
                                if (mNbrSecondary > 0)
                                    s2 = s2 + "\r\n NBRSECND " + mNbrSecondary;
                            }
                        }
                        else if (mUnitType == "T")
                        {
                            if (mDevCount > 0)
                                s2 = s2 + "\r\n UNCNT " + mDevCount;
                            if (mStack != "")
                            {
                                string stackClause = string.Format("STACK {0}", mStack == "Y" ? "YES" : "NO");
                                s2 = s2 + "\r\n " + stackClause;
                            }
                            if (mJES3DD != "")
                                s2 = s2 + "\r\n JES3DD " + mJES3DD;
                            if (mCompress != "")
                                s2 = s2 + "\r\n TRTCH " + mCompress;
                        }
                        s = s + s2;
                    }
                    else
                    {
                        throw new Exception(utilName + " utility generation did not find the LIMIT dataset template \"" + LimitNew + "\" in the template repository. (Template \"" + Name + "\" references the undefined template.)");
                    }
                }
            }
            // The delimiter is added only when a statement was produced, so nothing is appended
            // when limits are off or LimitNew is empty.
            if (s.Length > 0)
            {
                s += DB2UtilParms.StatementDelimiter;
            }
            return s;
        }
        /// <summary>
        /// DBNull or empty text gives 0; other text goes through Convert.ToInt32, which throws on
        /// non-numeric input, and the caller rewraps that exception.
        /// </summary>
        private static Int32 NotDBNullInt32(object obj)
        {
          Int32 returnValue = 0;
          if ((obj != System.DBNull.Value) && (!string.IsNullOrEmpty(Convert.ToString(obj))))
            returnValue = System.Convert.ToInt32(obj);

          return returnValue;
        }

        /// <summary>
        /// Null or DBNull gives an empty string, so callers can test Length without a null check.
        /// </summary>
        private static string NotDBNullChar(object obj)
        {
            if (obj != null && obj != System.DBNull.Value)
                return obj.ToString();
            return "";
        }

        /// <summary>
        /// Returns the space string value appropriate to the template values
        /// </summary>
        /// <returns></returns>
        private string GetSpace()
        {
            // Disk example: PQTY 10, SQTY 5 and SpaceUnit CYL give SPACE (10,5) CYL, and the
            // percentage clauses are then skipped.
            string s = "";
            if (UnitType == "D")
            {
                if (PQTY > 0)
                    s = "\r\n SPACE (" + PQTY + "," + SQTY + ") " + SpaceUnit;
                else
                {
                    if (PctPrimary > 0)
                        s = s + "\r\n PCTPRIME " + PctPrimary;
                    if (PctSecondary > 0)
                        s = s + "\r\n PCTSECND " + PctSecondary;
                    if (MaxPrimary > 0)
                        s = s + "\r\n MAXPRIME " + MaxPrimary;
                    if (NbrSecondary > 0)
                        s = s + "\r\n NBRSECND " + NbrSecondary;
                }
            }
            else if (UnitType == "T")
            {
                if (DevCount > 0)
                    s = s + "\r\n UNCNT " + DevCount;
                if (Stack)
                {
                    s += "\r\n STACK YES";
                }
                if (JES3DD != "")
                    s = s + "\r\n JES3DD " + JES3DD;
                if (Compress != "")
                    s = s + "\r\n TRTCH " + Compress;
            }
            return s;
        }

        //--- 680398
        private static readonly char[,,] stDisp = new char[,,]
       {
//      {Norm Abend} ENDRID COPY1 COPY2 RCPY1 RCPY2 SYSUT1 SORTOUT SYSMAP SYSERR IFPOMAP
//RI   NO EOR  || EOR  ||  ||  ||  ||   ||   ||   ||   ||   ||   ||   ||   ||   ||
//DD     Stat || ONLY ||  ||  ||  ||   ||   ||   ||   ||   ||   ||   ||   ||   ||
//               STAT ||  ||  ||  ||   ||   ||   ||   ||   ||   ||   ||   ||   ||   
 {{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{'N','D','C'},{'N','D','C'},{' ',' ',' '},{'N','C','C'},{' ',' ',' '}},
 {{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{'N','D','C'},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '}},
 {{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{'N','D','C'},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '}},
 {{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{'N','C','C'},{'N','C','C'},{'N','C','C'},{'N','C','C'},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '}},
 {{'O','K','K'},{'N','C','C'},{' ',' ',' '},{'N','C','C'},{'N','C','C'},{'N','C','C'},{'N','C','C'},{'N','D','C'},{'N','D','C'},{'N','C','C'},{'N','C','C'},{' ',' ',' '}},
 {{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{'N','C','C'},{'N','C','C'},{'N','C','C'},{'N','C','C'},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '}},
 {{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{'N','D','C'},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '}},
 {{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{'N','C','C'},{'N','D','C'},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '}},
 {{'N','C','C'},{'N','C','C'},{'N','C','C'},{'N','C','C'},{'N','C','C'},{'N','C','C'},{'N','C','C'},{'N','D','C'},{'N','D','C'},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '}},
 {{'N','C','C'},{' ',' ',' '},{'N','C','C'},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '}},
 {{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '},{' ',' ',' '}}
       };

        /// <summary>
        /// Retrieves the disp values based on the
        /// UtilityUI and DDType settings.
        /// </summary>
        private void GetDefaultDisp()
        {
            // Row ir comes from the utility and column ic from the DD type, and the third index of
            // stDisp selects the status, normal and abnormal codes in that order. Utilities and DD
            // types not listed fall to the last row and the last column.
            int ir;
            int ic;

            // Defaults fill only the parts that are empty; a part supplied by the repository is
            // kept, even when it is a single space.
            if ((DispStatus == "") || (DispNormal == "") || (DispAbnormal == ""))
            {
			    switch (UtilType) 
			    {
				    case UtilityInd.Load : 
					    ir= 4;
					    break;
				    case UtilityInd.Unload :
					    ir= 9;
					    break;
				    case UtilityInd.CheckData :
					    ir= 0;
					    break;			
				    default :
					    ir = 10;
                        break;
			    }

                switch (DDType)
                {
				    case DB2DDType_ZOS.SYSREC :
					    ic = 0;
					    break;
				    case DB2DDType_ZOS.SYSDISC :
					    ic = 1;
					    break;
				    case DB2DDType_ZOS.SYSPUNCH :
					    ic = 2;
					    break;
				    case DB2DDType_ZOS.SYSCOPY  :
					    ic = 3;
					    break;
				    case DB2DDType_ZOS.SYSCOPY2 :
					    ic = 4;
					    break;
				    case DB2DDType_ZOS.SYSRCPY1 :
					    ic = 5;
					    break;
				    case DB2DDType_ZOS.SYSRCPY2 :
					    ic = 6;
					    break;
				    case DB2DDType_ZOS.SYSUT1  :
					    ic = 7;
					    break;
				    case DB2DDType_ZOS.SORTOUT :
					    ic= 8;
					    break;
				    case DB2DDType_ZOS.SYSMAP :
					    ic= 9;
					    break;
				    case DB2DDType_ZOS.SYSERR :
					    ic= 10;
					    break;
				    default :
					    ic= 11;
                        break;
			    }
                // A blank table cell yields a single space, which ProcessTemplate's DISP check
                // treats as no value.
                if (DispStatus == "") DispStatus = stDisp[ir, ic, 0].ToString();
                if (DispNormal == "") DispNormal = stDisp[ir, ic, 1].ToString();
                if (DispAbnormal == "") DispAbnormal = stDisp[ir, ic, 2].ToString();

            }
            // Both branches give the same result: a blank normal disposition takes the abnormal
            // one.
            if (DispStatus == " ")
            {
                if (DispNormal == " ") DispNormal = DispAbnormal;
            }
			else if (DispNormal == " ") DispNormal = DispAbnormal;


            // Codes not listed, including a blank or an already expanded keyword, are left as they
            // are; N, C, C becomes NEW, CATLG, CATLG.
            switch (DispStatus)
            {
                case "N":
                    DispStatus = "NEW";
                    break;
                case "M":
                    DispStatus = "MOD";
                    break;
                case "O":
                    DispStatus = "OLD";
                    break;
                case "S":
                    DispStatus = "SHR";
                    break;
                case "X":
                    DispStatus = "DUMMY";
                    break;
            }
            switch (DispNormal)
            {
                case "C":
                    DispNormal = "CATLG";
                    break;
                case "K":
                    DispNormal = "KEEP";
                    break;
                case "D":
                    DispNormal = "DELETE";
                    break;
                case "U":
                    DispNormal = "UNCATLG";
                    break;
            }
            switch (DispAbnormal)
            {
                case "C":
                    DispAbnormal = "CATLG";
                    break;
                case "K":
                    DispAbnormal = "KEEP";
                    break;
                case "D":
                    DispAbnormal = "DELETE";
                    break;
                case "U":
                    DispAbnormal = "UNCATLG";
                    break;
            }
        }

        /// <summary>
        /// Checks the whole name against 44 characters and each dot-separated qualifier against 8.
        /// For example, A.VERYLONGQ fails because its second qualifier has 9 characters.
        /// </summary>
        private bool ValidateDSN()
        {
            bool rc = true;
            if (DSN.Length > 44)
            {
                rc = false;
                return rc;
            }
            string[] parts = DSN.Split('.');
            foreach (string part in parts)
            {
                if (part.Length > 8)
                {
                    rc = false;
                    break;
                }
            }
            return rc;
        }

		/// <summary>
		/// Takes the utility type and its enum name from the parameters, and both limit flags start
		/// false. The connection is only stored here, not opened or closed.
		/// </summary>
		public DB2Template(DB2Connection dbConnection, IDB2UtilityParams DB2UtilParms ) 
        {
            Connection = dbConnection;
			UtilType = DB2UtilParms.Utility;
			UtilName = DB2UtilParms.Utility.ToString();
            this.DB2UtilParms = DB2UtilParms;
            adapter = new DB2DataAdapter();
            bSupportLimit = false;
            bRepoHasNewColumns = false;
        }
        #region IDisposable Members

        /// <summary>
        /// Releases only the data adapter; the connection is left to its owner.
        /// </summary>
        public void Dispose()
        {
			adapter.Dispose();
        }

        #endregion
    }
}
