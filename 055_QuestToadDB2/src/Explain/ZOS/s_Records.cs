namespace Quest.Toad.DB2.Explain.ZOS
{
    /// <summary>A column record of a table or key-column use, in a back/next chain. Every field is public and starts null.</summary>
    public sealed class s_SaCols
    {
        public s_SaCols p_SaCols_back;
        public s_SaCols p_SaCols_next;

        public s_SaCols()
        {
        }
    }

    /// <summary>A key column record of an index, in a back/next chain. Every field is public and starts null.</summary>
    public sealed class s_SaIdxCols
    {
        public s_SaIdxCols p_SaIdxCols_back;
        public s_SaIdxCols p_SaIdxCols_next;

        public s_SaIdxCols()
        {
        }
    }

    /// <summary>An argument record of an access-path operator, in a back/next chain. Every field is public and starts null.</summary>
    public sealed class s_SaArgRec
    {
        public s_SaArgRec p_SaArgRec_back;
        public s_SaArgRec p_SaArgRec_next;

        public s_SaArgRec()
        {
        }
    }

    /// <summary>A PLAN_TABLE row the access-path stream was built from, in a back/next chain. Every field is public and starts null.</summary>
    public sealed class s_PTblRec
    {
        public s_PTblRec p_PTblRec_back;
        public s_PTblRec p_PTblRec_next;

        public s_PTblRec()
        {
        }
    }
}
