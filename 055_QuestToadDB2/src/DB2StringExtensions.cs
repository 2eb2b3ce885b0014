namespace Quest.Toad.DB2
{
    /// <summary>Quoting of names and literals for DB2 statements, called on the text itself.</summary>
    public static class DB2StringExtensions
    {
        /// <summary>The name as a delimited identifier ("a""b"); see DB2TrlParser.DoubleQuote.</summary>
        public static string DoubleQuote(this string value)
        {
            return DB2TrlParser.DoubleQuote(value);
        }

        /// <summary>The text as a string literal ('O''Brien'); see DB2TrlParser.SingleQuote.</summary>
        public static string SingleQuote(this string value)
        {
            return DB2TrlParser.SingleQuote(value);
        }

        /// <summary>A delimited identifier without its quotes ("a""b" gives a"b); an ordinary name is returned as it is.</summary>
        public static string UnquoteObjectName(this string value)
        {
            if (value == null || value.Length < 2 || value[0] != '"' || value[value.Length - 1] != '"')
                return value;
            return value.Substring(1, value.Length - 2).Replace("\"\"", "\"");
        }
    
        /// <summary>The catalog name of a written name (see TrlUtil.RealObjectName).</summary>
        public static string RealObjectName(this string value)
        {
            return Trl.TrlUtil.RealObjectName(value);
        }
    }
}
