/*
 * Parses the command line into Options and, only when parsing succeeds, builds a guardian and runs
 * it until it exits.
 */
using CommandLine;
using HubGuardian.Model;

namespace HubGuardian
{
    public class Program
    {
        public static void Main(string[] args)
        {

            Parser.Default.ParseArguments<Options>(args).WithParsed(o => {
                Guardian guardian = new Guardian(o);
                guardian.Run();
            });
        }
    }


}
