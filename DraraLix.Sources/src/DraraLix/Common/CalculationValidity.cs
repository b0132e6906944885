using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Jace;

namespace DraraLix.Common
{
    /// <summary>
    /// A channel's formula is valid when it is empty or evaluates: channel references "[source:channel]"
    /// are taken as 10, the escaped comparison signs the operator buttons insert are read plainly.
    /// </summary>
    public static class CalculationValidity
    {
        public static string Translate(string calculation)
        {
            return (calculation ?? string.Empty).Replace("&lt;", "<").Replace("&gt;", ">");
        }

        public static bool Check(string calculation)
        {
            var formula = Translate(calculation);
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
    }
}
