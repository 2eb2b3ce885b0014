/*
 * Represents one SAML provider node. The constructor keeps the data only when it is a
 * SamlProviderData; otherwise the SamlProviderData property returns null. The node has no tabs,
 * and its drop statement quotes the provider name.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Trl.SAPHana.SamlProvider
{
    public sealed class SamlProviderTrl : BaseSchemaObjectTrl, ITrlDrop, ICloneable
    {
        private SamlProviderData samlProviderData;

        /// <summary>
        /// The userName and userData arguments are the provider's name and its data. Data of any
        /// other type leaves the field null.
        /// </summary>
        public SamlProviderTrl(string userName, object userData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(SamlProviderTrl), null, userName, null, userData, conn), conn)
        {

            if (userData != null && userData is SamlProviderData)
            {
                this.samlProviderData = (SamlProviderData)userData;
            }
        }

        public SamlProviderData SamlProviderData
        {
            get
            {
                return this.samlProviderData;
            }
        }

        /// <summary>
        /// Returns an empty collection each time, so the node has no tabs.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            return new TrlCollection();
        }

        public override string Description
        {
            get { return Global.GetString("SamlProvider - ") + Parser.DatabaseObject; }
        }

        public override int ImageIndex
        {
            get { return (int)BarIcons.SAMLProviders; }
        }

        /// <summary>
        /// Quotes inside the name are doubled. For example, a"b gives DROP SAML PROVIDER "a""b".
        /// </summary>
        public string GetDropSql(object options)
        {
            return "DROP SAML PROVIDER \"" + Name.Replace("\"", "\"\"") + "\"";
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        /// <summary>
        /// The copy shares the same SamlProviderData object.
        /// </summary>
        public object Clone()
        {
            return new SamlProviderTrl(Name, this.samlProviderData, this.Connection);
        }
    }
}
