using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using DraraLix.DataLayer.DataClasses;
using Jace;

namespace DraraLix.Common
{
    /// <summary>
    /// The calculation editor of a channel: the text box last read keeps the place where the next
    /// tag, function or operator goes in, and a formula is checked by evaluating it (channel
    /// references "[source:channel]" taken as 10).
    /// </summary>
    public static class Utils
    {
        private static TextBox _calculationBox;

        /// <summary>The formula as typed; the box becomes the one inserts go to.</summary>
        public static string DisplayValue(TextBox textBox)
        {
            _calculationBox = textBox;
            return textBox.Text;
        }

        /// <summary>Puts the caret of the calculation box back where it was before a button took the focus.</summary>
        public static void RestoreCursor()
        {
            if (_calculationBox != null)
                _calculationBox.CaretIndex = Math.Min(_calculationBox.CaretIndex, _calculationBox.Text.Length);
        }

        /// <summary>Inserts the text at the caret of the calculation box and moves the caret behind it.</summary>
        public static void AddString(string text)
        {
            if (_calculationBox == null)
                return;
            var index = _calculationBox.CaretIndex;
            _calculationBox.Text = _calculationBox.Text.Insert(index, text);
            _calculationBox.CaretIndex = index + text.Length;
        }

        /// <summary>The channel keeps the formula as it now stands.</summary>
        public static void CalculationPositionChange(Channel channel, string calculation)
        {
            channel.Calculation = calculation;
        }

        /// <summary>The formula with the escaped comparison signs the operator buttons insert written plainly.</summary>
        public static string TranslateCalculation(string calculation)
        {
            return (calculation ?? string.Empty).Replace("&lt;", "<").Replace("&gt;", ">");
        }

        public static bool CheckCalculationValidity(TextBox textBox)
        {
            return CheckCalculationValidity(DisplayValue(textBox));
        }

        /// <summary>An empty formula or one that evaluates is valid.</summary>
        public static bool CheckCalculationValidity(string calculation)
        {
            var formula = TranslateCalculation(calculation);
            if (string.IsNullOrWhiteSpace(formula))
                return true;
            var variables = new Dictionary<string, double>();
            var count = 0;
            formula = Regex.Replace(formula, @"\[\d*:\d*\]", m =>
            {
                var name = "ch" + (++count);
                variables[name] = 10.0;
                return name;
            });
            try
            {
                new CalculationEngine().Calculate(formula, variables);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The message of the innermost exception.</summary>
        public static string FetchLastExceptionMessage(Exception exception)
        {
            while (exception.InnerException != null)
                exception = exception.InnerException;
            return exception.Message;
        }
    }
}
