/*
 * Generates DB2 function mapping DDL for a compared pair. Creation names the mapping unless its
 * full name is a generated GUID-shaped one. It targets the local function either by specific name
 * or by owner, name and parameter list, then identifies the data source by server name, or by
 * server type with optional version and wrapper. Options, the infix flag and the remark comment
 * follow. Alteration only re-scripts the comment when remarks differ, and the referenced-items
 * list adds permissions only outside strict comparison.
 */
using System;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using System.Text.RegularExpressions;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Function mapping pair.
    /// </summary>
    public class CNS2PairFunctionMapping : CNS2TopPair<CNS2FunctionMapping_UDB, CNS2PairDatabase>
    {
        /// <summary>
        /// Script create.
        /// </summary>
        /// <param name="iSB"></param>
        /// <returns></returns>
        public override string ScriptCreate(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            CNS2FunctionMapping_UDB oFuncMap = GetTarget(iSB.Direction);
            if(oFuncMap == null)
                return String.Empty;

            string sFun;
            // A full name matching a GUID pattern, optionally wrapped in a quote and brace, is
            // treated as generated and omitted, leaving CREATE FUNCTION MAPPING with no name.
            if (Regex.IsMatch(oFuncMap.ScriptFullName(), @"^(\""\{){0,1}[0-9a-fA-F]{8}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{12}(\}\""){0,1}$"))
            {
                sFun = String.Empty;
            }
            else
            {
                sFun = Quote(oFuncMap.Name);
            }
            iSB.Append(string.Format("CREATE FUNCTION MAPPING {0}\r\n", sFun));
            if (oFuncMap.UseSpecific)
            {
                iSB.Append(string.Format("FOR SPECIFIC {0}\r\n", Quote(oFuncMap.Function)));
            }
            else
            {
                // The stored name carries the signature, which is split at the parenthesised part,
                // e.g. F(INTEGER) gives name F and parameters (INTEGER). Only the name is quoted,
                // and the quoted owner is prepended.
                Match m = Regex.Match(oFuncMap.Function.Name.ToString(), @"(.+)(\(.*\))");
                string funOwner = Quote(oFuncMap.Function.Owner);
                string funName = Quote(m.Groups[1].Value);
                string funParams = m.Groups[2].Value;
                iSB.Append(string.Format("FOR {0}.{1}{2}\r\n", funOwner, funName, funParams));
            }
            // A server name takes precedence. The type, version and wrapper form is used only when
            // no name is set, and the wrapper is written only when a version is present.
            if (oFuncMap.ServName != null)
            {
                iSB.Append(string.Format("  SERVER {0}\r\n", Quote(oFuncMap.ServName)));
            }
            else if (oFuncMap.ServType != null)
            {
                iSB.Append(string.Format("  SERVER TYPE {0}\r\n", oFuncMap.ServType));
                if (!string.IsNullOrEmpty(oFuncMap.ServVersion))
                {
                    string sSerVer;
                    // Numeric versions such as 9 or 9.7.1 are written bare and anything else in
                    // single quotes, e.g. V9 becomes 'V9'.
                    if (Regex.IsMatch(oFuncMap.ServVersion, @"^\d+(.\d+(.\d+)?)?$"))
                    {
                        sSerVer = oFuncMap.ServVersion;
                    }
                    else
                    {
                        sSerVer = "\'" + oFuncMap.ServVersion + "\'";
                    }
                    iSB.Append(string.Format("  VERSION {0}\r\n", sSerVer));
                    if (oFuncMap.WrapName != null)
                    {
                        iSB.Append(string.Format("  WRAPPER {0}\r\n", Quote(oFuncMap.WrapName)));
                    }
                }
            }
            iSB.Append(ScriptOptions(iSB, 2));
            if (oFuncMap.Infix == true)
            {
                iSB.Append("  WITH INFIX");
            }
            iSB.Append(StatementDelimiter);
            iSB.Append(PrintComment(iSB));

            return iSB.BuiltScript;
        }

        /// <summary>
        /// Script alter.
        /// </summary>
        /// <param name="iSB"></param>
        /// <returns></returns>
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            if (NonEqualRemarks())
                iSB.Append(PrintComment(iSB));
            return iSB.BuiltScript;
        }

        /// <summary>
        /// Get referenced items.
        /// </summary>
        /// <returns></returns>
        public override ICNSItemsList GetItems()
        {
            ICNSItemsList lstS = base.GetItems();
            
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.UseStrictComparison))
                lstS.Add(Permissions);
            lstS.Add(ReferencesTo);
            lstS.Add(ReferencedBy);

            return lstS;
        }

        /// <summary>
        /// Pair type.
        /// </summary>
        public override SQLObject ItemType
        {
            get { return SQLObject.FunctionMapping; }
        }
    }
}
