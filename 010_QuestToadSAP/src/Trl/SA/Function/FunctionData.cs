/*
 * Carries the dialect value the function list reads for each function.
 */
namespace Quest.Toad.SAP.Trl.SA.Function {

  public sealed class FunctionData {
    public FunctionData() {}

    public string Dialect { get; set; }
  }
}
