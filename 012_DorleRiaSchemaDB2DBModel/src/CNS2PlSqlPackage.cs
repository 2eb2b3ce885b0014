/*
 * Models a DB2 LUW PL/SQL package node as two texts, a specification and a body, each stripped of
 * trailing statement delimiters and whitespace when it is assigned. CopyTo copies both texts onto
 * another package node. NeedRecreateTo asks for recreation when the base check does, or when
 * either text differs under the configured comparison options.
 */
using System;
using System.Text.RegularExpressions;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using System.Runtime.Serialization;

namespace DorleRia.Schema.DB2.DBModel
{
    [DataContract]
    public class CNS2PlSqlPackage : CNS2NodeWithParentLink
    {
        [DataMember]
        private string _specification;
        [DataMember]
        private string _body;

        public string Specification
        {
            get { return _specification; }
            // Assigning runs the text through TrimDelimetr, so the stored value never ends in the
            // configured delimiter or in whitespace; Body behaves the same way.
            set { _specification = TrimDelimetr(value); }
        }

        public string Body
        {
            get { return _body; }
            set { _body = TrimDelimetr(value); }
        }

        /// <summary>
        /// Удаляет разделитель записи
        /// </summary>
        /// <param name="text">Текст записи</param>
        /// <returns></returns>
        private string TrimDelimetr(string text)
        {
            // A null text stays null rather than becoming empty.
            if (text == null)
                return null;

            //Удаляем последний разделитель SQL записи (поддержка регулярных выражений)
            string pattarn = CNSTextHelper.FormatStringRegEx(Convert.ToString(RootManager.PLSettings.GetOption(PlOptionIdx.Delimiter)));
            // The group is anchored at the end and repeats, so a whole run of delimiters and
            // whitespace is stripped. If the delimiter pattern matches a semicolon, "END;; " plus
            // a newline matches four trailing characters and "END" is returned.
            Match m = Regex.Match(text, @"(" + pattarn + @"|\s)+$");
            if (m.Success)
                return text.Substring(0, text.Length - m.Value.Length);

            return text;
        }

        #region ICNSNode members

        public override SQLObject ItemType
        {
            get { return SQLObject.Package; }
        }

        public override DBInd DBType
        {
            get { return DBInd.LUW; }
        }

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            CNS2PlSqlPackage oTarget = iNodeTarget as CNS2PlSqlPackage;
            // base.CopyTo has already run on the target before a wrong type is rejected.
            if (oTarget == null)
                throw new ArgumentException("Wrong type.", "iNodeTarget");

            // Fields are set directly and skip the trim, because the source values were trimmed
            // when they were assigned.
            oTarget._specification = _specification;
            oTarget._body = _body;
        }

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;
            else
                return NeedRecreateTo((CNS2PlSqlPackage)newState);
        }

        private bool NeedRecreateTo(CNS2PlSqlPackage oSecond)
        {
            // Specification is compared first, and Body only if it matched; both go through the
            // mapper with the CompareBodies and IgnoreCase options and the root's database type.
            if (!RootManager.Mapper.AreTextsEqual(oSecond.Specification, Specification,
                RootManager.PLSettings.GetBoolean(PlOptionIdx.CompareBodies), RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreCase), RootManager.DBType))
                return true;

            if (!RootManager.Mapper.AreTextsEqual(oSecond.Body, Body,
                RootManager.PLSettings.GetBoolean(PlOptionIdx.CompareBodies), RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreCase), RootManager.DBType))
                return true;

            return false;
        }

        #endregion
    }
}
