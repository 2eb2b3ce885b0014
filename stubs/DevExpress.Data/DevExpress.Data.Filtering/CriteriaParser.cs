// Stand-in for DevExpress.Data filtering (not served): the parser behind CriteriaOperator.Parse.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DevExpress.Data.Filtering
{
    /// <summary>
    /// Recursive descent over: Or, And, Not, comparisons (= == &lt;&gt; != &lt; &lt;= &gt; &gt;= Like,
    /// Is [Not] Null, [Not] In (...), [Not] Between(a, b)), + - * / %, and terms: [Property], 'text',
    /// numbers, #date#, True/False/Null, ?, Function(args), ( ... ).
    /// </summary>
    internal class CriteriaParser
    {
        private readonly string _text;
        private readonly object[] _parameters;
        private int _pos;
        private int _parameter;

        public CriteriaParser(string text, object[] parameters)
        {
            _text = text ?? string.Empty;
            _parameters = parameters ?? new object[0];
        }

        public CriteriaOperator ParseAll()
        {
            SkipSpaces();
            if (_pos >= _text.Length)
                return null;
            var result = ParseOr();
            SkipSpaces();
            if (_pos < _text.Length)
                throw Error("Unexpected text");
            return result;
        }

        private CriteriaOperator ParseOr()
        {
            var left = ParseAnd();
            while (TakeWord("Or") || Take("||"))
                left = Group(GroupOperatorType.Or, left, ParseAnd());
            return left;
        }

        private CriteriaOperator ParseAnd()
        {
            var left = ParseNot();
            while (TakeWord("And") || Take("&&"))
                left = Group(GroupOperatorType.And, left, ParseNot());
            return left;
        }

        private static CriteriaOperator Group(GroupOperatorType type, CriteriaOperator left, CriteriaOperator right)
        {
            var group = left as GroupOperator;
            if (group != null && group.OperatorType == type)
            {
                group.Operands.Add(right);
                return group;
            }
            return new GroupOperator(type, left, right);
        }

        private CriteriaOperator ParseNot()
        {
            if (TakeWord("Not") || (Peek("!") && !Peek("!=") && Take("!")))
                return new UnaryOperator(UnaryOperatorType.Not, ParseNot());
            return ParseComparison();
        }

        private CriteriaOperator ParseComparison()
        {
            var left = ParseAdditive();
            if (Take("==") || Take("=")) return new BinaryOperator(left, ParseAdditive(), BinaryOperatorType.Equal);
            if (Take("<>") || Take("!=")) return new BinaryOperator(left, ParseAdditive(), BinaryOperatorType.NotEqual);
            if (Take("<=")) return new BinaryOperator(left, ParseAdditive(), BinaryOperatorType.LessOrEqual);
            if (Take(">=")) return new BinaryOperator(left, ParseAdditive(), BinaryOperatorType.GreaterOrEqual);
            if (Take("<")) return new BinaryOperator(left, ParseAdditive(), BinaryOperatorType.Less);
            if (Take(">")) return new BinaryOperator(left, ParseAdditive(), BinaryOperatorType.Greater);
            if (TakeWord("Like")) return new BinaryOperator(left, ParseAdditive(), BinaryOperatorType.Like);
            if (TakeWord("Is"))
            {
                bool not = TakeWord("Not");
                Expect(TakeWord("Null"), "Null");
                var isNull = new UnaryOperator(UnaryOperatorType.IsNull, left);
                return not ? (CriteriaOperator)new UnaryOperator(UnaryOperatorType.Not, isNull) : isNull;
            }
            int start = _pos;
            bool negate = TakeWord("Not");
            if (TakeWord("In"))
            {
                var result = new InOperator(left, ParseArguments());
                return negate ? (CriteriaOperator)new UnaryOperator(UnaryOperatorType.Not, result) : result;
            }
            if (TakeWord("Between"))
            {
                var args = ParseArguments();
                if (args.Count != 2)
                    throw Error("Between takes two values");
                var result = new BetweenOperator(left, args[0], args[1]);
                return negate ? (CriteriaOperator)new UnaryOperator(UnaryOperatorType.Not, result) : result;
            }
            _pos = start;
            return left;
        }

        private CriteriaOperator ParseAdditive()
        {
            var left = ParseMultiplicative();
            while (true)
            {
                if (Take("+")) left = new BinaryOperator(left, ParseMultiplicative(), BinaryOperatorType.Plus);
                else if (Take("-")) left = new BinaryOperator(left, ParseMultiplicative(), BinaryOperatorType.Minus);
                else return left;
            }
        }

        /// <summary>
        /// No bitwise operators (&amp;, |, ^, ~) are read here or in ParseUnary, so Parse never
        /// produces BitwiseAnd, BitwiseOr, BitwiseXor or BitwiseNot. DevExpress's parser accepts
        /// them.
        /// </summary>
        private CriteriaOperator ParseMultiplicative()
        {
            var left = ParseUnary();
            while (true)
            {
                if (Take("*")) left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Multiply);
                else if (Take("/")) left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Divide);
                else if (Take("%")) left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Modulo);
                else return left;
            }
        }

        private CriteriaOperator ParseUnary()
        {
            if (Take("-")) return new UnaryOperator(UnaryOperatorType.Minus, ParseUnary());
            if (Take("+")) return new UnaryOperator(UnaryOperatorType.Plus, ParseUnary());
            return ParseTerm();
        }

        private CriteriaOperator ParseTerm()
        {
            SkipSpaces();
            if (_pos >= _text.Length)
                throw Error("Unexpected end");
            char c = _text[_pos];
            if (c == '(')
            {
                _pos++;
                var inner = ParseOr();
                Expect(Take(")"), ")");
                return inner;
            }
            if (c == '[')
            {
                // This reads only up to the first ], with no collection-aggregate syntax such as
                // [Orders][[Qty] > 1].Count(), which DevExpress's parser accepts. Here the parser
                // stops after [Orders], and ParseAll throws "Unexpected text" on the rest.
                int end = _text.IndexOf(']', _pos);
                if (end < 0) throw Error("Missing ]");
                var name = _text.Substring(_pos + 1, end - _pos - 1);
                _pos = end + 1;
                return new OperandProperty(name);
            }
            if (c == '\'')
                return new OperandValue(ReadQuoted('\''));
            if (c == '#')
            {
                int end = _text.IndexOf('#', _pos + 1);
                if (end < 0) throw Error("Missing #");
                var date = DateTime.Parse(_text.Substring(_pos + 1, end - _pos - 1), CultureInfo.InvariantCulture);
                _pos = end + 1;
                return new OperandValue(date);
            }
            if (c == '?')
            {
                _pos++;
                if (_parameter >= _parameters.Length) throw Error("Missing parameter");
                return new OperandValue(_parameters[_parameter++]);
            }
            if (char.IsDigit(c) || c == '.')
                return new OperandValue(ReadNumber());
            if (char.IsLetter(c) || c == '_')
            {
                string word = ReadWord();
                if (word.Equals("True", StringComparison.OrdinalIgnoreCase)) return new OperandValue(true);
                if (word.Equals("False", StringComparison.OrdinalIgnoreCase)) return new OperandValue(false);
                if (word.Equals("Null", StringComparison.OrdinalIgnoreCase)) return new OperandValue(null);
                SkipSpaces();
                if (Peek("("))
                {
                    FunctionOperatorType type;
                    if (!Enum.TryParse(word, true, out type) || type == FunctionOperatorType.Custom)
                        throw Error("Unknown function " + word);
                    return new FunctionOperator(type, ParseArguments());
                }
                return new OperandProperty(word);
            }
            throw Error("Unexpected '" + c + "'");
        }

        private List<CriteriaOperator> ParseArguments()
        {
            var args = new List<CriteriaOperator>();
            Expect(Take("("), "(");
            if (Take(")"))
                return args;
            do
            {
                args.Add(ParseOr());
            } while (Take(","));
            Expect(Take(")"), ")");
            return args;
        }

        private string ReadQuoted(char quote)
        {
            var sb = new StringBuilder();
            _pos++;
            while (true)
            {
                if (_pos >= _text.Length) throw Error("Missing " + quote);
                char c = _text[_pos++];
                if (c == quote)
                {
                    if (_pos < _text.Length && _text[_pos] == quote) { sb.Append(quote); _pos++; continue; }
                    return sb.ToString();
                }
                sb.Append(c);
            }
        }

        private object ReadNumber()
        {
            int start = _pos;
            while (_pos < _text.Length && (char.IsDigit(_text[_pos]) || _text[_pos] == '.'))
                _pos++;
            string number = _text.Substring(start, _pos - start);
            // type suffixes: m decimal, f single, l long
            if (_pos < _text.Length && "mMfFlL".IndexOf(_text[_pos]) >= 0)
                _pos++;
            if (number.Contains("."))
                return decimal.Parse(number, CultureInfo.InvariantCulture);
            long value = long.Parse(number, CultureInfo.InvariantCulture);
            return value >= int.MinValue && value <= int.MaxValue ? (object)(int)value : value;
        }

        private string ReadWord()
        {
            int start = _pos;
            while (_pos < _text.Length && (char.IsLetterOrDigit(_text[_pos]) || _text[_pos] == '_' || _text[_pos] == '.'))
                _pos++;
            return _text.Substring(start, _pos - start);
        }

        private void SkipSpaces()
        {
            while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos]))
                _pos++;
        }

        private bool Peek(string token)
        {
            SkipSpaces();
            return string.CompareOrdinal(_text, _pos, token, 0, token.Length) == 0;
        }

        private bool Take(string token)
        {
            if (!Peek(token))
                return false;
            _pos += token.Length;
            return true;
        }

        private bool TakeWord(string word)
        {
            SkipSpaces();
            if (string.Compare(_text, _pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0)
                return false;
            int end = _pos + word.Length;
            if (end < _text.Length && (char.IsLetterOrDigit(_text[end]) || _text[end] == '_'))
                return false;
            _pos = end;
            return true;
        }

        private void Expect(bool found, string what)
        {
            if (!found)
                throw Error("Expected " + what);
        }

        private Exception Error(string message)
        {
            return new CriteriaParserException(message + " at position " + _pos + " in: " + _text);
        }
    }

    public class CriteriaParserException : Exception
    {
        public CriteriaParserException(string message) : base(message)
        {
        }
    }
}
