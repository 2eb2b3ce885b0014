/*
 * Holds a SAML provider's name, subject name, issuer name and external identity as plain settable
 * properties, filled in by the provider list.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Map;
using Quest.Toad.SAPHana.Trl.SAPHana;

namespace Quest.Toad.SAPHana.Trl.SAPHana.SamlProvider
{
    public class SamlProviderData
    {
        public string Name { get; set; }
        public string SubjectName { get; set; }
        public string IssuerName { get; set; }
        public string ExternalIdentity { get; set; }
    }
}
