/*
 * Holds the criteria for filtering event rows: a match on the column text that GetColumnName
 * supplies, plus event type, autostart, IO mode and buffer size fields, each tagged with a display
 * name, a category, an order and a SQL column string. The three enum criteria are flag sets whose
 * members carry SQL literals, while buffer size is a NumberFilterInfo owned by this object. Clone
 * goes through the copy constructor, Equals checks base state and then every added field, and
 * binary serialization in both directions is handed to ModuleSettings.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
    [Serializable]
    public sealed class EventFilterInfo : DB2SqlFilterInfo
    {
        /// <summary>
        /// A flags value, so several event types can be picked at once; the default Any (0) sets no
        /// bit.
        /// </summary>
        [GlobalizedName("Event Type")]
        [SqlFilterColumn("ev.TYPE")]
        [GlobalizedCategory("Additional Fields")]
        [PropertyOrder(1)]
        public EvTypeEnum EvType
        {
            get
            {
                return evType;
            }
            set
            {
                evType = value;
            }
        }

        [GlobalizedName("Auto Start")]
        [SqlFilterColumn("AUTOSTART")]
        [GlobalizedCategory("Additional Fields")]
        [PropertyOrder(2)]
        public AutostartEnum Autostart
        {
            get
            {
                return autostart;
            }
            set
            {
                autostart = value;
            }
        }

        [GlobalizedName("IO Mode")]
        [SqlFilterColumn("IO_MODE")]
        [GlobalizedCategory("Additional Fields")]
        [PropertyOrder(3)]
        public IoModeEnum IoMode
        {
            get
            {
                return ioMode;
            }
            set
            {
                ioMode = value;
            }
        }

        /// <summary>
        /// There is no setter, so callers edit the criteria inside the owned NumberFilterInfo; only
        /// the copy constructor puts a different instance in the field.
        /// </summary>
        [GlobalizedName("Buffer size (in 4K pages) ")]
        [SqlFilterColumn("BUFFERSIZE")]
        [GlobalizedCategory("Additional Fields")]
        [PropertyOrder(4)]
        public NumberFilterInfo Buffersize
        {
            get
            {
                return buffersize;
            }
        }

        /// <summary>
        /// With CaseSensitive false the column is wrapped in LOWER(...) so it can be compared
        /// case-insensitively; with true the column text is returned as it stands.
        /// </summary>
        protected override string GetColumnName()
        {
            if (CaseSensitive)
            {
                return "em.EVMONNAME ";
            }

            return "LOWER(em.EVMONNAME )";
        }

        /// <summary>
        /// The field initializer runs in every constructor, including the serialization one, so
        /// ModuleSettings.CustomDeserializer always finds a live instance here to fill.
        /// </summary>
        private readonly NumberFilterInfo buffersize = new NumberFilterInfo();
        private IoModeEnum ioMode;
        private AutostartEnum autostart;
        private EvTypeEnum evType;

        public EventFilterInfo()
        {
        }

        /// <summary>
        /// The nested number filter is cloned rather than shared, so editing the copy's buffer size
        /// leaves the source unchanged; the enum fields are value types and are copied by
        /// assignment.
        /// </summary>
        public EventFilterInfo(EventFilterInfo copy)
            : base(copy)
        {
            buffersize = (NumberFilterInfo)((FilterInfo)copy.buffersize).Clone();

            ioMode = copy.ioMode;
            autostart = copy.autostart;
            evType = copy.evType;
        }

        /// <summary>
        /// Does not chain to a base serialization constructor; all restoring of state, base fields
        /// included, is left to ModuleSettings.CustomDeserializer.
        /// </summary>
        public EventFilterInfo(SerializationInfo sinfo, StreamingContext sc)
        {
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        public override object Clone()
        {
            return new EventFilterInfo(this);
        }

        /// <summary>
        /// Only the base hash is used, so the four fields added here never change the hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// A false from base.Equals ends the check early; after that a null from the as-cast also
        /// gives false before any field is compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            EventFilterInfo t = obj as EventFilterInfo;

            return t != null
                   && buffersize.Equals(t.buffersize)
                   && ioMode.Equals(t.ioMode)
                   && autostart.Equals(t.autostart)
                   && evType.Equals(t.evType)
                ;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ModuleSettings.CustomSerializer(this, info, context);
        }

        /// <summary>
        /// Any is 0 and has no SqlLiteral; No and Yes map to 'N' and 'Y', and as flags both can be
        /// set together (No | Yes = 3).
        /// </summary>
        [Serializable, Flags]
        public enum AutostartEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("No")]
            [SqlLiteral("'N'")]
            No = 1,
            [GlobalizedName("Yes")]
            [SqlLiteral("'Y'")]
            Yes = 2,
        }

        /// <summary>
        /// Members are distinct bits from 1 to 256, so a choice such as TABLES | DEADLOCKS is 4 +
        /// 32 = 36 and still splits back into its two literals.
        /// </summary>
        [Serializable, Flags]
        public enum EvTypeEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("DATABASE")]
            [SqlLiteral("'DATABASE'")]
            DATABASE = 1,
            [GlobalizedName("CONNECTIONS")]
            [SqlLiteral("'CONNECTIONS'")]
            CONNECTIONS = 2,
            [GlobalizedName("TABLES")]
            [SqlLiteral("'TABLES'")]
            TABLES = 4,
            [GlobalizedName("STATEMENTS ")]
            [SqlLiteral("'STATEMENTS'")]
            STATEMENTS = 8,
            [GlobalizedName("TRANSACTIONS")]
            [SqlLiteral("'TRANSACTIONS'")]
            TRANSACTIONS = 16,
            [GlobalizedName("DEADLOCKS")]
            [SqlLiteral("'DEADLOCKS'")]
            DEADLOCKS = 32,
            [GlobalizedName("DETAILDEADLOCKS")]
            [SqlLiteral("'DETAILDEADLOCKS'")]
            DETAILDEADLOCKS = 64,
            [GlobalizedName("TABLESPACES ")]
            [SqlLiteral("'TABLESPACES'")]
            TABLESPACES = 128,
            [GlobalizedName("BUFFERPOOLS")]
            [SqlLiteral("'BUFFERPOOLS'")]
            BUFFERPOOLS = 256,
        }

        /// <summary>
        /// Blocked and NotBlocked map to 'B' and 'N'; Any (0) carries no literal.
        /// </summary>
        [Serializable, Flags]
        public enum IoModeEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("Blocked")]
            [SqlLiteral("'B'")]
            Blocked = 1,
            [GlobalizedName("Not Blocked")]
            [SqlLiteral("'N'")]
            NotBlocked = 2,
        }
    }
}
