/*
 * Base for strategies that turn an entity into a SQL where-clause fragment.
 */
namespace RALLEREXService.BLL.Archive
{
    using RALLEREXService.Entity.Archive;

    internal abstract class ArchiveBy
    {
        protected ArchiveEntity archiveEntity;

        public ArchiveBy(ArchiveEntity entity)
        {
            this.archiveEntity = entity;
        }

        public abstract string GetArchiveCondition();

        /// <summary>
        /// Wraps a name in backticks and doubles inner backticks, so my`tab becomes `my``tab`; null
        /// stays null.
        /// </summary>
        internal static string QuoteIdentifier(string name)
        {
            return name == null ? null : "`" + name.Replace("`", "``") + "`";
        }
    }
}
