/*
 * Builds DB2 utility TEMPLATE control statements from named dataset-template option sets read from
 * the first and second server. ProcessTemplate looks up the named set with GetTemplateValues and
 * expands the DSN mask through FormatTemplate. It then adds a UNIT clause, a DISP clause (filled
 * from the default matrix by FormatDips when the template leaves it incomplete), space or tape
 * options, LIMIT and GDGLIMIT, and ends with the manager's statement delimiter. Results are left
 * in properties (DdName, DSN, the three Disp values, Script, Counter) for later calls such as
 * ProcessINDDN, which reuses the last DSN. The caller sets Template, SupportLimit and NeedSeqLoad
 * beforehand.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using System.Text;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions {
    public sealed class LightTemplate {
        /// <summary>
        /// Created on first read of Templates and shared by every instance.
        /// </summary>
        private static Dictionary<string, LightTemplate> _templates;

        public static Dictionary<string, LightTemplate> Templates {
            get { return _templates ?? (_templates = new Dictionary<string, LightTemplate>()); }
        }

        private readonly CNS2RootManager _manager;

        /// <summary>
        /// Filled once in the constructor. GetTemplateValues searches the first list before the
        /// second, so when both servers hold a template of the same name, the first server's
        /// options win.
        /// </summary>
        private readonly List<CNS2DatasetsTemplates> _firstNodeTemplate = new List<CNS2DatasetsTemplates>();
        private readonly List<CNS2DatasetsTemplates> _secondNodeTemplate = new List<CNS2DatasetsTemplates>();

        /// <summary>
        /// Default disposition letters, indexed as [(int)info, (int)Template, position], with
        /// position 0 for status, 1 for normal and 2 for abnormal. The table is 11 by 12 by 3, so
        /// casts outside 0–10 or 0–11 throw IndexOutOfRangeException. A blank cell yields three " "
        /// strings, and ProcessTemplate then writes no DISP clause.
        /// </summary>
        private readonly char[,,] _matrix = {
            {
                {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '},
                {' ', ' ', ' '}, {'N', 'D', 'C'}, {'N', 'D', 'C'}, {' ', ' ', ' '}, {'N', 'C', 'C'}, {' ', ' ', ' '}
            },
            {
                {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '},
                {' ', ' ', ' '}, {'N', 'D', 'C'}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}
            },
            {
                {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '},
                {' ', ' ', ' '}, {'N', 'D', 'C'}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}
            },
            {
                {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {'N', 'C', 'C'}, {'N', 'C', 'C'}, {'N', 'C', 'C'},
                {'N', 'C', 'C'}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}
            },
            {
                {'O', 'K', 'K'}, {'N', 'C', 'C'}, {' ', ' ', ' '}, {'N', 'C', 'C'}, {'N', 'C', 'C'}, {'N', 'C', 'C'},
                {'N', 'C', 'C'}, {'N', 'D', 'C'}, {'N', 'D', 'C'}, {'N', 'C', 'C'}, {'N', 'C', 'C'}, {' ', ' ', ' '}
            },
            {
                {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {'N', 'C', 'C'}, {'N', 'C', 'C'}, {'N', 'C', 'C'},
                {'N', 'C', 'C'}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}
            },
            {
                {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '},
                {' ', ' ', ' '}, {'N', 'D', 'C'}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}
            },
            {
                {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '},
                {' ', ' ', ' '}, {'N', 'C', 'C'}, {'N', 'D', 'C'}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}
            },
            {
                {'N', 'C', 'C'}, {'N', 'C', 'C'}, {'N', 'C', 'C'}, {'N', 'C', 'C'}, {'N', 'C', 'C'}, {'N', 'C', 'C'},
                {'N', 'C', 'C'}, {'N', 'D', 'C'}, {'N', 'D', 'C'}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}
            },
            {
                {'N', 'C', 'C'}, {' ', ' ', ' '}, {'N', 'C', 'C'}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '},
                {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}
            },
            {
                {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '},
                {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}, {' ', ' ', ' '}
            }
        };

        /// <summary>
        /// Copies the template entries of whichever servers are present into the lists at
        /// construction time, so templates added to a server afterwards are not seen by this
        /// instance.
        /// </summary>
        public LightTemplate(CNS2RootManager manager) {
            _manager = manager;
            if (_manager.ServerSecond != null) {
                _secondNodeTemplate.AddRange(((CNS2Database) _manager.ServerSecond).DatasetsTemplates.Cast<CNS2DatasetsTemplates>());
            }

            if (_manager.ServerFirst != null) {
                _firstNodeTemplate.AddRange(((CNS2Database) _manager.ServerFirst).DatasetsTemplates.Cast<CNS2DatasetsTemplates>());
            }
        }

        public string DdName { get; private set; }
        public string InDDN { get; private set; }
        public int Counter { get; private set; }

        /// <summary>
        /// When true, ProcessTemplate replaces every "&amp;PART." in the generated DSN with
        /// "00000".
        /// </summary>
        public bool NeedSeqLoad {
            get; set;
        }
        /// <summary>
        /// Uses this instance's own Counter, not the caller's ref counter, together with the DSN
        /// left by the latest ProcessTemplate. For example, after ProcessTemplate ran with counter
        /// 3, Counter is 4, so this call makes it 5 and names the template TOAD5.
        /// </summary>
        public string ProcessINDDN() {
            Counter++;
            InDDN = string.Format("TOAD{0}", Counter);
            return string.Format("TEMPLATE {0} DSN {1}\r\n\tDISP (SHR,KEEP,KEEP){2}", InDDN, DSN, _manager.StatementDelimiter);
        }

        /// <summary>
        /// counter is shared across calls by the caller; this call takes the current value for its
        /// DD names and leaves the next one in it. With counter 3, DdName is TOAD3, LimitDdName is
        /// TPAD3 when limits are on, and counter becomes 4.
        /// </summary>
        public string ProcessTemplate(CNS2RootManager rm, NodeId tablespace, string template, Db2ZosTemplateInfo info, ref int counter) {
            // Only the manager field is checked here; the rm parameter is not consulted.
            if (_manager == null) {
                throw new NullReferenceException("_manager");
            }
            var sb = new StringBuilder();
            DdName = string.Format("TOAD{0}", counter);
            // The TPAD name is only produced when SupportLimit is true, which is when FormatLimit
            // uses it.
            LimitDdName = SupportLimit ? string.Format("TPAD{0}", counter) : string.Empty;
            counter++;
            // The SYSUT1 shortcut returns after the counter has been advanced, but before Script,
            // Counter and the Disp properties are updated, and without the statement delimiter.
            if (string.CompareOrdinal(template, "SYSUT1") == 0) {
                return string.Format("TEMPLATE {0} DSN SYSUT1", DdName);
            }
            // A null result means no dataset template on either server has this name, compared
            // case-insensitively.
            var tmp = GetTemplateValues(template);
            if (tmp == null) {
                throw new NullReferenceException("Templates are null");
            }
            // The counter passed here has already been incremented, so an &SEQ variable gets the
            // next number. With counter 3, the DD name is TOAD3 but &SEQ expands to 4. The
            // tablespace name and owner are passed as strings, which selects the string overload
            // below.
            var templ = string.Format("TEMPLATE {0} DSN {1}\r\n", DdName, FormatTemplate(tmp["DSNMASK"], tmp["DSNMASK"].Split('.'), info, tablespace.Name, tablespace.Owner, counter));
            if (NeedSeqLoad) {
                templ = templ.Replace("&PART.", "00000");
            }
            sb.Append(templ);
            // Each GetTemplateValues call searches both lists again and returns a fresh option
            // dictionary.
            string deviceType = GetTemplateValues(template)["DEVICETYPE"];
            if (!string.IsNullOrWhiteSpace(deviceType)) {
                sb.Append(string.Format("\tUNIT {0}\r\n", deviceType));
            }
            DispStatus = GetTemplateValues(template)["DISPSTATUS"];
            DispNormal = GetTemplateValues(template)["DISPNORMAL"];
            DispAbnormal = GetTemplateValues(template)["DISPABNORMAL"];
            // Must run after the three raw values are read, since it replaces blanks with matrix
            // defaults and expands single letters to full keywords.
            FormatDips(info);
            // A whitespace value in any position drops the whole DISP clause. This covers blank
            // matrix cells.
            if (!string.IsNullOrWhiteSpace(DispStatus) && !string.IsNullOrWhiteSpace(DispNormal) && !string.IsNullOrWhiteSpace(DispAbnormal)) {
                sb.Append(string.Format("\tDISP ({0},{1},{2})\r\n", DispStatus, DispNormal, DispAbnormal));
            }

            var space = FormatSpace(template);
            if (!string.IsNullOrWhiteSpace(space)) {
                sb.Append(string.Format("\t{0}", space));
            }

            // FormatLimit already starts its text with a tab, so the LIMIT line is indented by two
            // tabs.
            var limit = FormatLimit(template);
            if (!string.IsNullOrWhiteSpace(limit)) {
                sb.Append(string.Format("\r\n\t{0}", limit));
            }

            // short.Parse throws FormatException when GDGLIMIT is not numeric. Zero or a negative
            // value omits the clause.
            var gdg = short.Parse(GetTemplateValues(template)["GDGLIMIT"]);
            if (gdg > 0) {
                sb.Append(string.Format("\r\n\tGDGLIMIT ({0})", gdg));
            }
            sb.Append(_manager.StatementDelimiter);
            Script = sb.ToString();
            // Mirrors the caller's advanced counter so that ProcessINDDN continues the same
            // numbering.
            Counter = counter;
            return Script;
        }

        /// <summary>
        /// Takes the database name from the tablespace's parent node.
        /// </summary>
        private string FormatTemplate(string dsnMaskFull, string[] masks, Db2ZosTemplateInfo info, NodeId tablespace, int counter) {
            return FormatTemplate(dsnMaskFull, masks, info, tablespace.Name, tablespace.Parent.Name, counter);
        }

        /// <summary>
        /// Works one dot-separated qualifier at a time and replaces each recognised variable
        /// throughout the whole mask string. Unrecognised variables, such as &amp;PART, are left
        /// for the trailing-dot pass at the end. The expanded result is stored in DSN as well as
        /// returned.
        /// </summary>
        private string FormatTemplate(string dsnMaskFull, string[] masks, Db2ZosTemplateInfo info, string exportTablespaceName, string exportDatabaseName, int counter) {
            var dbname = exportDatabaseName;
            var spname = exportTablespaceName;
            // Read once, so every date and time variable in one mask reflects the same instant.
            var now = DateTime.Now;
            var ms = now.ToString("fff");
            foreach (string mask in masks) {
                if (mask.Contains("&")) {
                    // Keeps the text from the first '&' onward. For "X&DB" the key is "&DB", and
                    // FormattedMask adds no marker because the qualifier does not start with '&'.
                    var element = mask.IndexOf("&", StringComparison.Ordinal) > 0 ? mask.Substring(mask.IndexOf("&", StringComparison.Ordinal)) : mask;
                    switch (element) {
                        // Date variables are not expanded; they survive to the trailing-dot pass.
                        case "&DATE":
                        case "&DT":
                            continue;
                        case "&DA":
                        case "&DAY":
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, now.Day.ToString(CultureInfo.InvariantCulture));
                            continue;
                        case "&DB":
                        case "&DBNAME":
                            // An empty database name leaves &DB in the mask, to be handled by the
                            // trailing-dot pass.
                            if (string.IsNullOrWhiteSpace(dbname)) {
                                continue;
                            }
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, dbname);
                            continue;
                        case "&DDTYPE":
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, info.ToString());
                            continue;
                        case "&HO":
                        case "&HOUR":
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, now.Hour.ToString(CultureInfo.InvariantCulture));
                            continue;
                        case "&IC":
                        case "&ICTYPE":
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, "F");
                            continue;
                        case "&IS":
                        case "&IXSPACE":
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, spname);
                            continue;
                        case "&JO":
                        case "&JOBNAME":
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, "TOADJ");
                            continue;
                        case "&LOCREM":
                        case "&LR":
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, "L");
                            continue;
                        case "&MI":
                        case "&MINUTE":
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, now.Minute.ToString(CultureInfo.InvariantCulture));
                            continue;
                        case "&MO":
                        case "&MONTH":
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, now.Month.ToString(CultureInfo.InvariantCulture));
                            continue;
                        case "&PRIBAC":
                        case "&PB":
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, "P");
                            continue;
                        case "&SC":
                        case "&SECOND":
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, now.Second.ToString(CultureInfo.InvariantCulture));
                            continue;
                        case "&SQ":
                        case "&SEQ":
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, counter.ToString(CultureInfo.InvariantCulture));
                            continue;
                        case "&SSID":
                        case "&SS":
                            var ss = ((INamedObject) _manager.ServerForExecute).Name;
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, ss.ToUpper());
                            continue;
                        case "&ST":
                        case "&STEPNAME":
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, "TOADS");
                            continue;
                        case "&TBNAME":
                        case "&TBNM":
                            // With no name, the variable and the two dots after it are removed,
                            // since string.Replace with a null replacement deletes the match. For
                            // example, "A.&TBNAME..B" becomes "A.B".
                            dsnMaskFull = string.IsNullOrWhiteSpace(spname) ? FormattedMask(mask, dsnMaskFull, string.Format("{0}..", element), null) : FormattedMask(mask, dsnMaskFull, element, spname);
                            continue;
                        case "&TI":
                        case "&TIME":
                            // The "hh" format gives a 12-hour clock, and only the last millisecond
                            // digit is kept. At 14:05:09.123 this yields "0205093".
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, string.Format("{0}{1}", now.ToString("hhmmss"), ms.Substring(2)));
                            continue;
                        case "&TBSPACE":
                        case "&TS":
                        case "&TSNAME":
                        case "&SN":
                        case "&SPNAME":
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, spname);
                            continue;
                        case "&US":
                        case "&USERID":
                            // Falls back to the local Windows user name when the connection has no
                            // login. Either value is upper-cased.
                            var us = _manager.ServerForExecute.Connection.Parameters.Login;
                            if (string.IsNullOrEmpty(us)) {
                                us = Environment.UserName;
                            }
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, us.ToUpper());
                            continue;
                        case "&UT":
                        case "&UTILID":
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, "TOADUTIL");
                            continue;
                        case "&UN":
                        case "&UTILNAME":
                            // The Template enum name is cut to at most 8 characters.
                            var t = Template.ToString();
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, t.Length > 8 ? t.Substring(0, 8) : t);
                            continue;
                        case "&YE":
                        case "&YEAR":
                            dsnMaskFull = FormattedMask(mask, dsnMaskFull, element, now.Year.ToString(CultureInfo.InvariantCulture));
                            continue;
                    }
                }
            }
            // Removes the marker that FormattedMask appends to variables starting a qualifier,
            // together with the variable's terminating dot. For example, "A.&DB..X" becomes
            // "A.MYDBtoad*..X", then "A.MYDB.X".
            dsnMaskFull = dsnMaskFull.Replace("toad*.", "");
            // Collapses double dots that remain, for instance where a variable at the end of a
            // qualifier was replaced.
            DSN = dsnMaskFull.Replace("..", ".");
            // Any remaining variables get a trailing dot so the qualifier after them stays
            // separate; e.g. "A.&PART.B" becomes "A.&PART..B". A piece after '&' with no '.' is
            // taken whole.
            if (dsnMaskFull.Contains("&")) {
                string[] strs = DSN.Split('&');
                for (int i = 1; i <= strs.GetUpperBound(0); i++) {
                    var dot = strs[i].IndexOf('.');
                    string line = dot < 0 ? strs[i] : strs[i].Substring(0, dot);
                    strs[i] = strs[i].Replace(line, "&" + line + ".");
                }
                // Splitting on '&' drops that character, but each rebuilt piece already starts
                // with it again, and strs[0] (the text before the first '&') is kept unchanged.
                DSN = null;
                foreach (var str in strs) {
                    DSN += str;
                }
            }
            return DSN;

        }

        private string FormattedMask(string element, string mask, string key, string val) {
            return element.StartsWith("&") ? mask.Replace(key, val + "toad*") : mask.Replace(key, val);
        }

        /// <summary>
        /// Returns an empty string unless SupportLimit is on, LIMITMAX is positive and both
        /// LIMITUNIT and LIMITNEW are non-empty. LIMITNEW's value is otherwise not used. A unit
        /// starting with G maps to GB, one starting with M maps to MB, and anything else maps to
        /// CYL. The clause references the TPAD name set in ProcessTemplate.
        /// </summary>
        private string FormatLimit(string template) {
            var limit = string.Empty;
            var maxLimit = NotDBNullInt32(GetTemplateValues(template)["LIMITMAX"]);
            var unit = NotDBNullChar(GetTemplateValues(template)["LIMITUNIT"]);
            var typeLim = NotDBNullChar(GetTemplateValues(template)["LIMITNEW"]);

            if (SupportLimit && maxLimit > 0 && unit.Length > 0 && typeLim.Length > 0) {
                var unt = "CYL";
                if (unit.StartsWith("G")) {
                    unt = "GB";
                } else if (unit.StartsWith("M")) {
                    unt = "MB";
                }
                limit = string.Format("\tLIMIT ({0}, {1}, {2})", maxLimit, unt, LimitDdName);
            }
            return limit;
        }

        /// <summary>
        /// UNITTYPE "D" produces disk space options and "T" produces tape options. Any other value
        /// yields an empty string. int.Parse and short.Parse throw when a numeric option is missing
        /// or not a number.
        /// </summary>
        private string FormatSpace(string template) {
            var space = string.Empty;
            var it = GetTemplateValues(template)["UNITTYPE"];
            if (string.CompareOrdinal(it, "D") == 0) {
                var spaceP = int.Parse(GetTemplateValues(template)["PQTY"]);
                // A positive primary quantity returns the SPACE clause at once, so the PCT, MAX
                // and NBR options below are then never emitted.
                if (spaceP > 0) {
                    return string.Format("\tSPACE ({0},{1}) {2}", spaceP, int.Parse(GetTemplateValues(template)["SQTY"]), GetTemplateValues(template)["SPACEUNIT"].TrimEnd());
                }

                var pctPrim = int.Parse(GetTemplateValues(template)["PCTPRIMARY"]);
                if (pctPrim > 0) {
                    space = string.Format("\tPCTPRIME {0}\r\n", pctPrim);
                }

                var pctSec = int.Parse(GetTemplateValues(template)["PCTSECONDARY"]);
                if (pctSec > 0) {
                    space = string.Format("{0}\tPCTSECND {1}\r\n", space, pctSec);
                }

                var priMax = int.Parse(GetTemplateValues(template)["MAXPRIMARY"]);
                if (priMax > 0) {
                    space = string.Format("{0}\tMAXPRIME {1}\r\n", space, priMax);
                }

                var secNum = int.Parse(GetTemplateValues(template)["NBRSECONDARY"]);
                if (secNum > 0) {
                    space = string.Format("{0}\tNBRSECND {1}\r\n", space, secNum);
                }
            } else if (string.CompareOrdinal(it, "T") == 0) {
                // Each tape step below wraps the text built so far in a new leading tab and
                // trailing line break.
                var unitCount = short.Parse(GetTemplateValues(template)["UNITCOUNT"]);
                if (unitCount > 0) {
                    space = string.Format("\tUNCNT {0}\r\n", unitCount);
                }
                // Any STACK value other than exactly "N", including an empty one, adds STACK YES.
                var stack = string.CompareOrdinal(GetTemplateValues(template)["STACK"], "N") != 0;
                if (stack) {
                    space = string.Format("\t{0} STACK YES\r\n", space);
                }
                var jes3DD = GetTemplateValues(template)["JES3DD"];
                if (!string.IsNullOrWhiteSpace(jes3DD)) {
                    space = string.Format("\t{0} JES3DD {1}\r\n", space, jes3DD);
                }
                var trtch = GetTemplateValues(template)["TRTCH"];
                if (!string.IsNullOrWhiteSpace(trtch)) {
                    space = string.Format("\t{0} TRTCH {1}\r\n", space, trtch);
                }
            }
            return space;
        }

        /// <summary>
        /// Expands the single-letter DISP codes in place; letters not listed in the switches are
        /// left unchanged.
        /// </summary>
        private void FormatDips(Db2ZosTemplateInfo info) {
            // If any one of the three values is blank, all three come from the matrix, discarding
            // whatever the template did supply.
            if (string.IsNullOrWhiteSpace(DispStatus) || string.IsNullOrWhiteSpace(DispNormal) || string.IsNullOrWhiteSpace(DispAbnormal)) {
                DispStatus = _matrix[(int) info, (int) Template, 0].ToString(CultureInfo.InvariantCulture);
                DispNormal = _matrix[(int) info, (int) Template, 1].ToString(CultureInfo.InvariantCulture);
                DispAbnormal = _matrix[(int) info, (int) Template, 2].ToString(CultureInfo.InvariantCulture);
            }

            // Both branches do the same thing: a blank normal disposition takes the abnormal one.
            if (string.IsNullOrWhiteSpace(DispStatus) && string.IsNullOrWhiteSpace(DispNormal)) {
                DispNormal = DispAbnormal;
            } else if (string.IsNullOrWhiteSpace(DispNormal)) {
                DispNormal = DispAbnormal;
            }

            switch (DispStatus) {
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

            switch (DispNormal) {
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

            switch (DispAbnormal) {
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
        public string Script { get; private set; }

        public string DispStatus { get; private set; }

        public string DispNormal { get; private set; }

        public string DispAbnormal { get; private set; }

        /// <summary>
        /// Needed before ProcessTemplate whenever FormatDips indexes the matrix or the mask uses
        /// &amp;UTILNAME.
        /// </summary>
        public Db2ZosTemplate Template { get; set; }

        /// <summary>
        /// Controls both whether a TPAD name is generated and whether FormatLimit emits anything.
        /// </summary>
        public bool SupportLimit {
            get; set;
        }

        public string LimitDdName {
            get; set; }

        public string DSN {
            get; private set;
        }

        /// <summary>
        /// Returns the options of the first matching template, comparing names with ordinal
        /// case-insensitive rules, or null when no template matches.
        /// </summary>
        private IDictionary<string, string> GetTemplateValues(string template) {
            return _firstNodeTemplate.Concat(_secondNodeTemplate).Where(templ => string.Equals(templ.DatasetTemplateName, template, StringComparison.OrdinalIgnoreCase)).Select(templ => templ.GetDictionaryOptions())
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns 0 for DBNull, null or empty text; any other value goes through Convert.ToInt32,
        /// which throws if it is not numeric.
        /// </summary>
        private int NotDBNullInt32(object obj) {
            var result = 0;
            if (obj != DBNull.Value && !string.IsNullOrEmpty(Convert.ToString(obj))) {
                result = Convert.ToInt32(obj);
            }
            return result;
        }

        /// <summary>
        /// Returns an empty string for null or DBNull, and the value's ToString otherwise.
        /// </summary>
        private string NotDBNullChar(object obj) {
            return obj == null || obj == DBNull.Value ? "" : obj.ToString();
        }
    }
}
