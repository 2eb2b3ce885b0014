/*
 * Generic comparison callback that takes two values of T and returns an int.
 */
namespace Quest.Toad.SAPHana.Doe.Utils
{
    public delegate int ComparingHandler<T>(T tFirst, T tSecond);
}
