/*
 * Postgres code-insight dialect built over an XML document; include processing is passed unchanged
 * to the ODBC base dialect.
 */
using System.Collections.Generic;
using System.Xml;
using Quest.Toad.CodeInsight;
using Quest.Toad.Odbc;

namespace Quest.Toad {
   internal class PostgresLanguageDialect : OdbcLanguageDialect {
      public PostgresLanguageDialect(XmlDocument doc) : base(doc) {
      }

      protected override List<IncludeInsight> ProcessInclude(IncludeInsight include) {
         return base.ProcessInclude(include);
      }
   }
}
