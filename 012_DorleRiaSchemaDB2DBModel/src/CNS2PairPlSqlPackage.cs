/*
 * Builds the create script for a PL/SQL package by taking the package for the current sync
 * direction and appending its specification, then its body if present. Names in both texts are
 * rewritten by ConvertNamesInText, and each part ends with StatementDelimiter.
 */
using System;
using System.Linq;

using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PairPlSqlPackage : CNS2TopPair<CNS2PlSqlPackage, CNS2PairSchema>
    {
        protected override string ScriptCreate_UDB(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            // The variable is named as a source, but it holds the target object, so the script
            // recreates what the target side should contain. With no target, the method returns an
            // empty string.
            CNS2PlSqlPackage oPackSource = GetTarget(iSB.Direction);

            if (null == oPackSource)
                return String.Empty;
            
            iSB.Append(ConvertNamesInText(oPackSource.Specification,iSB.Direction,SQLObject.Package));
            iSB.Append(StatementDelimiter);

            // A package without a body yields only the specification statement.
            if (!String.IsNullOrEmpty(oPackSource.Body))
            {
                iSB.Append("\r\n" + ConvertNamesInText(oPackSource.Body, iSB.Direction, SQLObject.Package));
                iSB.Append(StatementDelimiter);
            }

            return iSB.ToString();
        }


        public override SQLObject ItemType
        {
            get { return SQLObject.PlSqlPackage; }
        }
    }
}
