/*
 * Tests how DB2Template turns a template repository entry into a z/OS TEMPLATE statement and
 * resolves the symbolic tokens in its DSN mask. The helpers mock the utility parameters and an
 * index state whose GetMemberTemplateMember looks entries up by name in a dictionary, so
 * ProcessTemplate reads only what each test supplies. The tests cover the LIMIT overflow template,
 * date tokens, reverse mode, unresolved tokens, and input data sets passed to
 * ProcessTemplateINDDN.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Moq;
using Quest.Toad.DB2Utility;
using Xunit;

namespace Quest.Toad.DB2Utility.Tests
{
    /// <summary>z/OS TEMPLATE statements built from the template repository.</summary>
    public class DB2TemplateMendTests
    {
        /// <summary>A repository entry with the given DSN mask (and LIMIT overflow template, if any).</summary>
        internal static IDictionary<string, string> Entry(string mask, string limitNew = "")
        {
            // Every key is present so the template code finds each field it reads, with the other
            // values left blank or zero. LIMITMAX becomes 100 only when an overflow template name
            // is given, which is the number the LIMIT clause test expects.
            return new Dictionary<string, string>
            {
                { "DSNMASK", mask }, { "DISPSTATUS", "" }, { "DISPNORMAL", "" }, { "DISPABNORMAL", "" }, { "DEVICETYPE", "" },
                { "SPACEUNIT", "CYL" }, { "PQTY", "0" }, { "SQTY", "0" }, { "UNITTYPE", "D" }, { "MODELDCB", "" }, { "GDGLIMIT", "0" },
                { "PCTPRIMARY", "0" }, { "PCTSECONDARY", "0" }, { "MAXPRIMARY", "0" }, { "NBRSECONDARY", "0" }, { "UNITCOUNT", "0" },
                { "STACK", "N" }, { "JES3DD", "" }, { "TRTCH", "" }, { "DSVOLSER", "" },
                { "LIMITMAX", limitNew.Length > 0 ? "100" : "0" }, { "LIMITUNIT", "CYL" }, { "LIMITNEW", limitNew },
            };
        }

        /// <summary>
        /// Only Utility, StatementDelimiter and Reverse are set up; all other members return Moq
        /// defaults.
        /// </summary>
        private static IDB2UtilityParams Parms(ReverseToBackup reverse = ReverseToBackup.Backup)
        {
            var parms = new Mock<IDB2UtilityParams>();
            parms.SetupGet(x => x.Utility).Returns(UtilityInd.Copy);
            parms.SetupGet(x => x.StatementDelimiter).Returns(";");
            parms.SetupGet(x => x.Reverse).Returns(reverse);
            return parms.Object;
        }

        /// <summary>An index of index space IXSPACE in DB1, whose repository holds the given entries.</summary>
        private static IIndexState Index(IDictionary<string, IDictionary<string, string>> repository)
        {
            var ix = new Mock<IIndexParms>();
            ix.SetupGet(x => x.Name).Returns("ORDERS_BY_CUSTOMER");
            ix.SetupGet(x => x.IndexSpace).Returns("IXSPACE");
            ix.SetupGet(x => x.IndexSpaceDB).Returns("DB1");
            var state = new Mock<IIndexState>();
            state.SetupGet(x => x.Old).Returns(ix.Object);
            state.SetupGet(x => x.New).Returns(ix.Object);
            // An unknown template name throws KeyNotFoundException from the dictionary, so a test
            // must list every template the code looks up, including an overflow template.
            state.Setup(x => x.GetMemberTemplateMember(It.IsAny<string>())).Returns<string>(name => repository[name]);
            return state.Object;
        }

        /// <summary>The DSN the template named T1 with this mask gives for the index.</summary>
        private static string Dsn(string mask, ReverseToBackup reverse = ReverseToBackup.Backup)
        {
            // The first argument is null; the UNIQ test below shows a token left unresolved in
            // that case.
            var template = new DB2Template(null, Parms(reverse));
            template.ProcessTemplate(Index(new Dictionary<string, IDictionary<string, string>> { { "T1", Entry(mask) } }), ObjectTypeInd.Index, "T1", DB2DDType_ZOS.SYSCOPY);
            return template.DSN;
        }

        [Fact]
        public void Index_template_with_a_LIMIT_overflow_template_is_built()
        {
            var template = new DB2Template(null, Parms());
            // Enables the LIMIT clause. The expected output is LIMIT (100 CYL, overflow ddname)
            // plus a second TEMPLATE that writes T2's mask under that ddname.
            template.bSupportLimit = true;
            template.ProcessTemplate(Index(new Dictionary<string, IDictionary<string, string>> { { "T1", Entry("HLQ.COPY", "T2") }, { "T2", Entry("HLQ.OVERFLOW") } }),
                ObjectTypeInd.Index, "T1", DB2DDType_ZOS.SYSCOPY);

            Assert.Contains("LIMIT (100 CYL, " + template.LimitNewDDname + ")", template.TemplateStmt);
            Assert.Contains("TEMPLATE " + template.LimitNewDDname + " DSN HLQ.OVERFLOW", template.TemplateStmt);
        }

        [Fact]
        public void Julian_date_is_the_two_digit_year_and_the_three_digit_day_of_the_year()
        {
            string dsn = Dsn("HLQ.D&JDATE");
            DateTime today = DateTime.Now;

            // A day-of-year of 36 in a year ending in 24 gives HLQ.D24036, with the day padded to
            // three digits.
            Assert.Equal("HLQ.D" + today.ToString("yy") + today.DayOfYear.ToString("000"), dsn);
        }

        [Fact]
        public void Date_token_is_split_under_a_culture_with_dotted_dates()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Switches the thread to a culture whose short dates use dots; the expected DSN
            // segment is still ddMMyy with no separators.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("HLQ.D" + DateTime.Now.ToString("ddMMyy"), Dsn("HLQ.D&DATE"));
            }
            finally
            {
                // Restores the culture even when the assertion fails, so later tests on this
                // thread keep their formatting.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Reverse_index_template_uses_the_old_index_space_name()
        {
            // With Reverse set to Yes, &IXSPACE in the mask resolves to the index space name
            // IXSPACE.
            Assert.Equal("HLQ.IXSPACE", Dsn("HLQ.&IXSPACE", ReverseToBackup.Yes));
        }

        [Fact]
        public void Unique_token_without_a_connection_is_left_in_place()
        {
            // Without a connection &UNIQ stays as text and its terminating period is doubled:
            // HLQ.&UNIQ.X becomes HLQ.&UNIQ..X.
            Assert.Equal("HLQ.&UNIQ..X", Dsn("HLQ.&UNIQ.X"));
        }

        [Fact]
        public void Unknown_token_in_the_last_qualifier_is_kept()
        {
            // An unrecognised token in the final qualifier passes through unchanged.
            Assert.Equal("HLQ.&FOO", Dsn("HLQ.&FOO"));
        }

        [Fact]
        public void Input_dataset_keeps_its_member_name_and_a_generation_becomes_zero()
        {
            var template = new DB2Template(null, Parms());
            // A quoted partitioned data set member name is copied into the DSN exactly as given.
            template.ProcessTemplateINDDN(Parms(), "'HLQ.PDS(MEMBER1)'");
            Assert.StartsWith("TEMPLATE " + template.DDName + " DSN 'HLQ.PDS(MEMBER1)'", template.TemplateStmt);

            // The same template object is reused, and the second call's statement replaces the
            // first; the relative generation (-1) is written as (0).
            template.ProcessTemplateINDDN(Parms(), "'HLQ.GDG(-1)'");
            Assert.StartsWith("TEMPLATE " + template.DDName + " DSN 'HLQ.GDG(0)'", template.TemplateStmt);
        }
    }
}
