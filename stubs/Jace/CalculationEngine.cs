// Stand-in for Jace.NET's CalculationEngine: evaluates a formula with variables for real (numbers, variables,
// + - * / % ^, comparisons and && || giving 1 or 0, parentheses and the functions sin, cos, tan, asin, acos,
// atan, sqrt, abs, exp, ln, log10, round, floor, ceiling, max, min, if). Variable names are letters, digits, '_',
// '@' and ':' (the client names its channel variables "@source:channel_n") and are not case-sensitive.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Jace
{
    public class CalculationEngine
    {
        private string _text;
        private int _pos;
        private IDictionary<string, double> _variables;

        public double Calculate(string formulaText, IDictionary<string, double> variables)
        {
            if (string.IsNullOrWhiteSpace(formulaText))
                throw new ParseException("The formula is empty.");
            _text = formulaText;
            _pos = 0;
            _variables = new Dictionary<string, double>(variables ?? new Dictionary<string, double>(), StringComparer.OrdinalIgnoreCase);
            var result = Or();
            Skip();
            if (_pos < _text.Length)
                throw new ParseException(string.Format("Unexpected \"{0}\" at position {1}.", _text[_pos], _pos));
            return result;
        }

        private double Or()
        {
            var left = And();
            while (Take("||")) { var right = And(); left = left != 0 || right != 0 ? 1 : 0; }
            return left;
        }

        private double And()
        {
            var left = Comparison();
            while (Take("&&")) { var right = Comparison(); left = left != 0 && right != 0 ? 1 : 0; }
            return left;
        }

        private double Comparison()
        {
            var left = Sum();
            while (true)
            {
                if (Take("<=")) left = left <= Sum() ? 1 : 0;
                else if (Take(">=")) left = left >= Sum() ? 1 : 0;
                else if (Take("==")) left = left == Sum() ? 1 : 0;
                else if (Take("!=")) left = left != Sum() ? 1 : 0;
                else if (Take("<")) left = left < Sum() ? 1 : 0;
                else if (Take(">")) left = left > Sum() ? 1 : 0;
                else return left;
            }
        }

        private double Sum()
        {
            var left = Product();
            while (true)
            {
                if (Take("+")) left += Product();
                else if (Take("-")) left -= Product();
                else return left;
            }
        }

        private double Product()
        {
            var left = Unary();
            while (true)
            {
                if (Take("*")) left *= Unary();
                else if (Take("/")) left /= Unary();
                else if (Take("%")) left %= Unary();
                else return left;
            }
        }

        private double Unary()
        {
            if (Take("-")) return -Unary();
            if (Take("+")) return Unary();
            return Power();
        }

        private double Power()
        {
            var value = Primary();
            return Take("^") ? Math.Pow(value, Unary()) : value;
        }

        private double Primary()
        {
            Skip();
            if (_pos >= _text.Length)
                throw new ParseException("Unexpected end of the formula.");
            var c = _text[_pos];
            if (Take("("))
            {
                var value = Or();
                Expect(")");
                return value;
            }
            if (char.IsDigit(c) || c == '.')
            {
                var start = _pos;
                while (_pos < _text.Length && (char.IsDigit(_text[_pos]) || _text[_pos] == '.')) _pos++;
                if (_pos < _text.Length && (_text[_pos] == 'e' || _text[_pos] == 'E'))
                {
                    _pos++;
                    if (_pos < _text.Length && (_text[_pos] == '+' || _text[_pos] == '-')) _pos++;
                    while (_pos < _text.Length && char.IsDigit(_text[_pos])) _pos++;
                }
                double number;
                // Numbers always take '.' as the decimal point here, whereas Jace's parameterless
                // engine reads them by the current culture.
                if (!double.TryParse(_text.Substring(start, _pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    throw new ParseException(string.Format("Invalid number \"{0}\".", _text.Substring(start, _pos - start)));
                return number;
            }
            if (char.IsLetter(c) || c == '_' || c == '@')
            {
                var start = _pos;
                while (_pos < _text.Length && (char.IsLetterOrDigit(_text[_pos]) || "_@:".IndexOf(_text[_pos]) >= 0)) _pos++;
                var name = _text.Substring(start, _pos - start);
                if (Take("("))
                    return Function(name.ToLowerInvariant());
                double value;
                if (_variables.TryGetValue(name, out value)) return value;
                if (name.Equals("pi", StringComparison.OrdinalIgnoreCase)) return Math.PI;
                if (name.Equals("e", StringComparison.OrdinalIgnoreCase)) return Math.E;
                throw new VariableNotDefinedException(string.Format("The variable \"{0}\" used is not defined.", name));
            }
            throw new ParseException(string.Format("Unexpected \"{0}\" at position {1}.", c, _pos));
        }

        private double Function(string name)
        {
            var args = new List<double>();
            if (!Take(")"))
            {
                do { args.Add(Or()); } while (Take(","));
                Expect(")");
            }
            Func<int, double> arg = n =>
            {
                if (args.Count != n) throw new ParseException(string.Format("The function \"{0}\" takes {1} argument(s).", name, n));
                return args[0];
            };
            switch (name)
            {
                case "sin": return Math.Sin(arg(1));
                case "cos": return Math.Cos(arg(1));
                case "tan": return Math.Tan(arg(1));
                case "asin": return Math.Asin(arg(1));
                case "acos": return Math.Acos(arg(1));
                case "atan": return Math.Atan(arg(1));
                case "sqrt": return Math.Sqrt(arg(1));
                case "abs": return Math.Abs(arg(1));
                case "exp": return Math.Exp(arg(1));
                case "ln": return Math.Log(arg(1));
                case "log10": return Math.Log10(arg(1));
                case "round": return Math.Round(arg(1));
                case "floor": return Math.Floor(arg(1));
                case "ceiling": return Math.Ceiling(arg(1));
                case "max":
                    if (args.Count == 0) throw new ParseException("The function \"max\" needs arguments.");
                    return args.Max();
                case "min":
                    if (args.Count == 0) throw new ParseException("The function \"min\" needs arguments.");
                    return args.Min();
                case "if":
                    arg(3);
                    return args[0] != 0 ? args[1] : args[2];
                default:
                    throw new ParseException(string.Format("The function \"{0}\" is not known.", name));
            }
        }

        private void Skip()
        {
            while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos])) _pos++;
        }

        private bool Take(string token)
        {
            Skip();
            if (string.CompareOrdinal(_text, _pos, token, 0, token.Length) != 0) return false;
            _pos += token.Length;
            return true;
        }

        private void Expect(string token)
        {
            if (!Take(token))
                throw new ParseException(string.Format("\"{0}\" expected at position {1}.", token, _pos));
        }
    }
}
