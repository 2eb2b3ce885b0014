/*
 * Serves as the base for DB2 schema loaders. Each loader maps query keys to version-dependent
 * queries and record extractors, and holds the context of one extraction at a time. A caller
 * brackets each extraction with BeforeExtract and AfterExtract using the same key. Between those
 * two calls DB, RootManager and ServerVersion are available to subclasses, and a second
 * BeforeExtract throws. The version constants, Ver overloads and IsBetween let subclasses choose
 * query text by server version, and the static helpers turn raw column values into bool or string.
 */
using System;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;


namespace DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders
{
    internal abstract class AbstractLoader
    {
        protected const string SchemaNameSingleQuoted = "{0}";

        protected internal static readonly CNSVersion Version97 = new CNSVersion(9, 7, 00);
        protected internal static readonly CNSVersion Version12 = new CNSVersion(12, 0, 00);

        protected                   static readonly CNSVersion Version9  = new CNSVersion(9, 0, 0);
        protected                   static readonly CNSVersion Version91 = new CNSVersion(9, 1, 0);
        protected                   static readonly CNSVersion Version95 = new CNSVersion(9, 5, 0);
        protected                   static readonly CNSVersion Version10 = new CNSVersion(10, 0, 0);

        protected readonly string[] SchemaName = { SchemaNameSingleQuoted };

        protected AbstractLoader() { }


        public abstract CNS2Loader.QueryInd[] Keys { get; }

        public abstract CNS2Loader.QueryParms GetQuery(CNS2Loader.QueryInd key, ICNSVersion version);
        public abstract ExtractRecord GetExtractor(CNS2Loader.QueryInd key);


        # region Extraction context

        protected CNS2Loader.QueryInd? CurrentlyExtracting { get; private set; }
        protected CNS2Database DB { get; private set; }

        /// <summary>
        /// Both properties read through DB, so they only work between BeforeExtract and
        /// AfterExtract; outside that window DB is null and reading them throws.
        /// </summary>
        protected ICNSRootManager RootManager { get { return DB.RootManager; } }
        protected ICNSVersion ServerVersion { get { return DB.Connection.ServerVersion; } }

        protected ICNSVersion Ver(int major) { return new CNSVersion(major); }
        protected ICNSVersion Ver(int major, int minor) { return new CNSVersion(major, minor); }
        protected ICNSVersion Ver(int major, int minor, int buildNumber) { return new CNSVersion(major, minor, buildNumber); }

        /// <summary>
        /// Tests the half-open range [minInclusive, maxExclusive), and a null bound leaves that
        /// side open. For example, 9.7 with bounds 9.7 and 10 gives true, but 9.7 with bounds 9.5
        /// and 9.7 gives false.
        /// </summary>
        protected bool IsBetween(ICNSVersion version, ICNSVersion minInclusive, ICNSVersion maxExclusive) {
            if (minInclusive != null && version.CompareTo(minInclusive) < 0)
                return false;

            if (maxExclusive != null && version.CompareTo(maxExclusive) >= 0)
                return false;

            return true;
        }
        # endregion


        # region helper function
        /// <summary>
        /// These return the exception instead of throwing it, so a caller writes "throw
        /// DbVersionNotSupported()" and the compiler treats that branch as ending.
        /// </summary>
        protected Exception DbVersionNotSupported() { return new NotSupportedException("DB version not supported."); }

        protected Exception QueryNotSupported() { return new NotSupportedException("Query not supported by loader."); }

        /// <summary>
        /// Unboxes the value as Int16, so a boxed value of any other type throws
        /// InvalidCastException. Only 1 maps to true; 0 and every other number map to false.
        /// </summary>
        protected static bool Int16ToBool(object value) {
            return (((Int16) value) == 1);
        }

        /// <summary>
        /// Gives null for DBNull and for values whose text is empty, and the text otherwise. obj
        /// must not be null, since only DBNull is checked before ToString.
        /// </summary>
        protected static string NotDBNullAndEmptyString(Object obj) {
            if (!Object.ReferenceEquals(obj, DBNull.Value) && obj.ToString() != string.Empty)
                return obj.ToString();
            return null;
        }

        /// <summary>
        /// Like NotDBNullAndEmptyString, but an empty string is returned as is rather than turned
        /// into null.
        /// </summary>
        public static string NotDBNullString(Object obj) {
            if (!Object.ReferenceEquals(obj, DBNull.Value))
                return obj.ToString();
            return null;
        }
        # endregion


        # region extraction internals

        public void BeforeExtract(CNS2Loader.QueryInd key, CNS2Database database) {

            // The null check comes first, so a failed call leaves the context unchanged.
            if (database == null) throw new ArgumentNullException("database");
            if (CurrentlyExtracting != null)
                throw new InvalidOperationException("Another query is currently extracting.");

            CurrentlyExtracting = key;
            DB = database;

            // Runs after DB is set, so overrides can already use DB, RootManager and
            // ServerVersion.
            BeforeExtractInternal();
        }

        protected virtual void BeforeExtractInternal() {}

        public void AfterExtract(CNS2Loader.QueryInd key) {
            // A key that differs from the current one throws. So does any call made when nothing
            // is extracting, because CurrentlyExtracting is then null.
            if (CurrentlyExtracting != key)
                throw new InvalidOperationException("Another query is currently extracting.");

            CurrentlyExtracting = null;
            DB = null;

            // Runs after DB has been cleared, so overrides must not touch DB, RootManager or
            // ServerVersion.
            AfterExtractInternal();

        }

        protected virtual void AfterExtractInternal() {}

        #endregion
    }
}
