/*
 * Declares enums for the Oracle module; only OraFileEditorTypeEnum gives its members explicit
 * values.
 */
namespace Quest.Toad.Oracle
{
   public enum OraFileEditorTypeEnum { TnsNames = 0, SqlNet = 1 }

   public enum OracleConnectionType { Client, Direct, DirectServiceName };

   public enum OracleConnectionMode { Default, SysDba, SysOper };

   public enum SectionType { Unknown, Settings, Login, Other };
}
