/*
 * Parameter direction values, where IN is 0 and therefore the default value.
 */
namespace Quest.Toad.SAPHana.Doe.SAPHana.Parameter
{
    public enum ParameterInOut
    {
        IN,

        OUT,

        INOUT
    }
}
