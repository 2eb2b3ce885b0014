// Replacement for the SQL parser library QP5 (not served): what a parse-tree query gave back.
namespace Quest.QP5
{
    public enum PiItemValueType
    {
        Null = 0,
        Bool,
        String,
        Number,
        Node,
    }
}
