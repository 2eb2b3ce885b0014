/*
 * Lists SAML providers. Init adds two query texts: one lists all providers, and one lists the
 * providers mapped to a given user name. The first constructor uses the full list. The second
 * takes any Sql object together with its parameters, for example ListSamlProvidersForUser with a
 * user name. CreateTrl copies four columns of each row into a SamlProviderData and wraps it in a
 * SamlProviderTrl. Loaded data is wrapped in a DBObjectLiveCache.
 */
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Trl.SAPHana.SamlProvider
{
    public sealed class SamlProviderListTrl : SqlTrl, ITrlImages, ITrlType
    {
        public static readonly Sql ListSamlProviders = new Sql(typeof(SamlProviderListTrl), "ListSamlProviders", "List available saml providers.");
        public static readonly Sql ListSamlProvidersForUser = new Sql(typeof(SamlProviderListTrl), "ListSamlProvidersForUser", "List available saml providers for a given user.");

        /// <summary>
        /// Keeps the parameters passed to the second constructor; it stays null for the first one.
        /// </summary>
        private object[] p;

        public SamlProviderListTrl(IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(SamlProviderListTrl), null, null, null, null, conn), conn)
        {
            Sql = ListSamlProviders;
        }

        public SamlProviderListTrl(IConnection conn, Sql sql, object[] p)
            : base(TrlStrings.CreateNewStringTrl(typeof(SamlProviderListTrl), null, null, null, null, conn), conn)
        {
            Sql = sql;
            this.p = p;
            Parameters = p;
        }

        public override string Description
        {
            get { return Global.GetString("List of SamlProviders"); }
        }

        public override string Name
        {
            get { return Global.GetString("SamlProviders"); }
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        /// <summary>
        /// Null column values become empty strings. The provider name is used both as the node name
        /// and as the data's Name.
        /// </summary>
        protected override ITrl CreateTrl(FastData.FastRow row)
        {
            var samlProvideName = string.Empty;
            var samlProvideSubjectName = string.Empty;
            var samlProvideIssuerName = string.Empty;
            var samlProvideExternalIdentity = string.Empty;

            if (row["SAML_PROVIDER_NAME"] != null)
            {
                samlProvideName = row["SAML_PROVIDER_NAME"].ToString();
            }

            if (row["SUBJECT_NAME"] != null)
            {
                samlProvideSubjectName = row["SUBJECT_NAME"].ToString();
            }

            if (row["ISSUER_NAME"] != null)
            {
                samlProvideIssuerName = row["ISSUER_NAME"].ToString();
            }

            if (row["EXTERNAL_IDENTITY"] != null)
            {
                samlProvideExternalIdentity = row["EXTERNAL_IDENTITY"].ToString();
            }

            var data = new SamlProviderData
            {
                Name = samlProvideName,
                SubjectName = samlProvideSubjectName,
                IssuerName = samlProvideIssuerName,
                ExternalIdentity = samlProvideExternalIdentity
            };

            var trl = new SamlProviderTrl(samlProvideName, data, Connection);
            return trl;
        }

        public static void Init()
        {
            // Selects an empty EXTERNAL_IDENTITY column so that rows from both queries have the
            // columns CreateTrl reads.
            ListSamlProviders.Add(
                "select *,'' as EXTERNAL_IDENTITY" +
                " from SAML_PROVIDERS",
                "SAP Hana", "1.0.0");
            // Joins the user mappings to the providers and keeps the rows for one user. The
            // placeholder takes the single parameter, the user name, passed through StringQuote.
            // EXTERNAL_IDENTITY then comes from the mapping row.
            ListSamlProvidersForUser.Add(
                "select sr.*,sum.EXTERNAL_IDENTITY" +
                " from SAML_USER_MAPPINGS sum" +
                " inner join SAML_PROVIDERS sr" +
                " on sum.SAML_PROVIDER_NAME = sr.SAML_PROVIDER_NAME" +
                " where sum.USER_NAME={{StringQuote(?)}}",
                "SAP Hana", "1.0.0");
        }

        public int ImageIndex
        {
            get { return (int) BarIcons.SAMLProviders; }
        }

        public int SelectedImageIndex
        {
            get { return (int)BarIcons.SAMLProviders; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        /// <summary>
        /// Unlike the role and remote source lists, this one reports that it sits inside a schema.
        /// </summary>
        public bool InSchema
        {
            get { return true; }
        }

        public string ParentDescription { get { return null; } }

        public string SubFolder { get { return null; } }
    }
}
