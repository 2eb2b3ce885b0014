/*
 * Declares a void callback type that receives a Variable and an object value.
 */
namespace Quest.Toad.DB2.Debugger
{
	public delegate void ValueUpdatedHandler(Variable var, object obj);
}
