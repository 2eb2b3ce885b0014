/*
 * Models a UDB index extension whose definition is a block of text. Any text difference forces a
 * recreate. The texts are compared through the target database's mapper, with the whitespace and
 * end-of-line ignore settings applied. Reading Text maps schema names through the parent
 * database's mapper when one exists, while CopyTo and the comparison work on the raw stored text.
 */
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2IndexExtension_UDB : CNS2NodeSubSchema
    {
        private readonly TextStorage m_tsText = new TextStorage();
        #region Changes
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;
            // The cast requires newState to be an index extension; any other node type throws
            // InvalidCastException.
            return NeedRecreateTo((CNS2IndexExtension_UDB)newState);
        }

        bool NeedRecreateTo(CNS2IndexExtension_UDB oTarget)
        {
            // The target's mapper does the comparison, with the target's raw text passed first,
            // then the global ignore-whitespace and ignore-EOL options and the root database type.
            if (!oTarget.ParentDatabase.Mapper.AreTextsEqual(oTarget.m_tsText.Text, m_tsText.Text, RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreWhiteSpaces), RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreEOLChanges), RootManager.DBType))
                return true;

            return false;
        }
        #endregion

        #region Properties
        public string Text
        {
            get
            {
                if (ParentDatabase == null || ParentDatabase.Mapper == null)
                    return m_tsText.Text;
                // The stored text stays unmapped; mapping is applied on every read.
                return ParentDatabase.Mapper.MapSchemasInText(m_tsText.Text);
            }
            set { m_tsText.Text = value; }
        }

        /// <summary>
        /// The getter ignores any stored qualifier and returns the parent's name from FullID, so a
        /// value given to the setter is not what this getter returns.
        /// </summary>
        public override string Qualifier
        {
            get
            {
                // get qualifier of parent table
                return FullID.Parent.Name;
            }
            set
            {
                base.Qualifier = value;
            }
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.IndexExtension; }
        }

        public override DBInd DBType
        {
            get { return DBInd.UDB; }
        }
        #endregion

        #region Methods
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            CNS2IndexExtension_UDB oNodeTarget = iNodeTarget as CNS2IndexExtension_UDB;
            if (oNodeTarget == null)
                throw new ArgumentException(@"Wrong type.", "iNodeTarget");

            // Copies the raw unmapped text, so the target maps it through its own parent database
            // when Text is read.
            oNodeTarget.m_tsText.Text = m_tsText.Text;
        }

        public override void CheckProperties(List<string> lMessages)
        {
            base.CheckProperties(lMessages);
            // Checks the Text property, which is the mapped form whenever a parent database with a
            // mapper exists.
            if (string.IsNullOrEmpty(Text))
            {
                lMessages.Add(PLHelper.GetResString("Msg_ObjTextEmpty",
                              RootManager.Switcher.GetTypeName(ItemType),
                              NameQuoted));
            }

        }

        internal override bool HasTextOrBody
        {
            get { return true; }
        }

        #endregion

    }
}
