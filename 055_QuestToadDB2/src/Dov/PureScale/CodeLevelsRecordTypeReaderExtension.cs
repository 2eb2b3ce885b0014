/*
 * Turns record-type text into CodeLevelsRecordTypeEnum, matching case-insensitively; CF maps to
 * CachingFacility, and unrecognised text, including the empty string a null column converts to,
 * gives Unknown.
 */
using System;

namespace Quest.Toad.DB2.Dov.PureScale
{
    public static class CodeLevelsRecordTypeReaderExtension
    {
        public static CodeLevelsRecordTypeEnum ConvertToCodeLevelRecorType(this string type)
        {
            switch (type.ToUpper())
            {
                case "UNKNOWN": return CodeLevelsRecordTypeEnum.Unknown;
                case "INSTANCE" : return CodeLevelsRecordTypeEnum.Instance;
                case "MEMBER" : return CodeLevelsRecordTypeEnum.Member;
                case "CF" : return CodeLevelsRecordTypeEnum.CachingFacility;
                default: return CodeLevelsRecordTypeEnum.Unknown;
            }
        }
    }
}
