/*
 * Holds descriptive data for one function: its name, description, argument count, group, usage
 * example and evaluation type.
 */
using Quest.Analytics.Model.Enums;

namespace Quest.Analytics.Model
{
    class FunctionInfo
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public int ArgCount { get; set; }
        public string Group { get; set; }

        public string Example { get; set; }

        public EvaluationType EvalType { get; set; }
    }
}
