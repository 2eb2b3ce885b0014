/*
 * Public fields for one expression piece: start and end integers, a function name, a ten-slot
 * argument array and subexpression text.
 */
namespace Quest.Analytics.Utils

{
   public class ExpressionPart

    {

        public int start;

        public int end;

        public string function;

        public string [] args = new string[10];

        public string subexpression;

   

    }

}
