// Stand-in for the old NCalc (Evaluant.Calculator, not served): parses with NCalc 7.4 into the old domain, and evaluates through NCalc 7.4 with the old-style handlers.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Evaluant.Calculator.Domain;

namespace Evaluant.Calculator
{
    public class Expression
    {
        private readonly string expression;
        private LogicalExpression parsed;

        public Expression(string expression)
        {
            if (expression == null || expression.Trim().Length == 0)
                throw new ArgumentException("Expression can't be empty", "expression");
            this.expression = expression;
            Parameters = new Hashtable();
        }

        public string Error { get; private set; }

        public Hashtable Parameters { get; set; }

        public event EvaluateFunctionHandler EvaluateFunction;

        public event EvaluateParameterHandler EvaluateParameter;

        /// <summary>The tree in the old domain (a ternary a ? b : c becomes the function if(a, b, c)).</summary>
        public LogicalExpression ParsedExpression
        {
            get
            {
                if (parsed == null)
                    parsed = DomainConverter.Convert(NCalc.Factories.LogicalExpressionFactory.Create(expression));
                return parsed;
            }
        }

        public bool HasErrors()
        {
            try
            {
                LogicalExpression unused = ParsedExpression;
                Error = null;
                return false;
            }
            catch (Exception e)
            {
                Error = e.Message;
                return true;
            }
        }

        /// <summary>Evaluates the tree with the given visitor, which keeps the value in Result.</summary>
        public object Evaluate(LogicalExpressionVisitor visitor)
        {
            ParsedExpression.Accept(visitor);
            return visitor.Result;
        }

        public object Evaluate()
        {
            var e = new NCalc.Expression(expression, NCalc.ExpressionOptions.NoCache);
            // Nested Expression parameters are evaluated here, once each and before the main
            // formula, even if it never uses them. NCalc evaluates such a parameter only when the
            // formula reaches it.
            foreach (DictionaryEntry p in Parameters)
            {
                Expression nested = p.Value as Expression;
                if (nested != null)
                {
                    nested.Parameters = Parameters;
                    nested.EvaluateFunction += EvaluateFunction;
                    nested.EvaluateParameter += EvaluateParameter;
                    e.Parameters[(string)p.Key] = nested.Evaluate();
                }
                else
                {
                    e.Parameters[(string)p.Key] = p.Value;
                }
            }
            e.EvaluateFunction += (name, args) =>
            {
                FunctionArgs fa = new FunctionArgs();
                // Every argument is evaluated before any function runs, built-in if included. Both
                // branches of if(...) are computed, so an error in either throws, whereas NCalc
                // evaluates if lazily.
                fa.Parameters = Enumerable.Range(0, args.Parameters.Count).Select(i => args.Parameters.Evaluate(i)).ToArray();
                if (EvaluateFunction != null)
                    EvaluateFunction(name, fa);
                if (fa.HasResult)
                    args.Result = fa.Result;
            };
            e.EvaluateParameter += (name, args) =>
            {
                ParameterArgs pa = new ParameterArgs();
                if (EvaluateParameter != null)
                    EvaluateParameter(name, pa);
                if (pa.HasResult)
                    args.Result = pa.Result;
            };
            return e.Evaluate();
        }
    }
}
