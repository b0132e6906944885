using System;
using System.Windows.Controls;
using DraraLix.DataLayer.DataClasses;

namespace DraraLix.Common
{
    /// <summary>
    /// The calculation editor of a channel: the text box last read keeps the place where the next
    /// tag, function or operator goes in; a formula is checked by CalculationValidity.
    /// </summary>
    public static class Utils
    {
        private static object _calculationBox;

        /// <summary>The formula as typed; the box becomes the one inserts go to.</summary>
        public static string DisplayValue(TextBox textBox)
        {
            _calculationBox = textBox;
            return textBox.Text;
        }

        /// <summary>Puts the caret of the calculation box back where it was before a button took the focus.</summary>
        public static void RestoreCursor()
        {
            var box = _calculationBox as TextBox;
            if (box != null)
                box.CaretIndex = Math.Min(box.CaretIndex, box.Text.Length);
        }

        /// <summary>Inserts the text at the caret of the calculation box and moves the caret behind it.</summary>
        public static void AddString(string text)
        {
            var box = _calculationBox as TextBox;
            if (box == null)
                return;
            var index = box.CaretIndex;
            box.Text = box.Text.Insert(index, text);
            box.CaretIndex = index + text.Length;
        }

        /// <summary>The channel keeps the formula as it now stands.</summary>
        public static void CalculationPositionChange(Channel channel, string calculation)
        {
            channel.Calculation = calculation;
        }

        /// <summary>The formula with the escaped comparison signs the operator buttons insert written plainly.</summary>
        public static string TranslateCalculation(string calculation)
        {
            return CalculationValidity.Translate(calculation);
        }

        public static bool CheckCalculationValidity(TextBox textBox)
        {
            return CalculationValidity.Check(DisplayValue(textBox));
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
