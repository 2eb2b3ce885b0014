/*
 * Holds one breakpoint: a bid string and a line number, both fixed in the constructor and only
 * readable afterwards.
 */
namespace Quest.Toad.DB2.Debugger {
  public sealed class Breakpoint {
    private readonly string bid;

    private readonly int line;

    public Breakpoint(string bid, int line) {
      this.bid = bid;
      this.line = line;
    }

    public string Bid {
      get {
        return this.bid;
      }
    }

    public int Line {
      get {
        return this.line;
      }
    }
  }
}
