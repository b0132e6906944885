using System;
using System.Text.RegularExpressions;

namespace DraraLix.Common.Helpers
{
  public static class ValidationHelpers
  {
    // Simple Email Validation Regex
    // ReSharper disable once StringLiteralTypo
    const string SimpleValidEmailRegEx = @"^[0-9a-zA-Z]([+-_.\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+([a-zA-Z]){2,6}$";

    /// <summary>
    /// Validate the Reponder EmailAddress using Regular Expressions.
    /// If the expression matches a predefined RegEx Pattern then the email is valid.
    /// </summary>
    public static bool IsValidEmailAddress(string email)
    {
      try
      {
        // Regex.IsMatch throws on null, so blank input is rejected first.
        if (string.IsNullOrWhiteSpace(email)) return false;
        return Regex.IsMatch(email, SimpleValidEmailRegEx, RegexOptions.IgnoreCase);
      }
      catch (Exception ex)
      {
        ex.Data["email"] = email;
        throw;
      }
    }

    public static bool IsStringMissing(string value)
    {
      try
      {
        // Returns true for null, empty or whitespace-only text.
        if (!string.IsNullOrEmpty(value)) return value.Trim() == string.Empty;
        return true;
      }
      catch (Exception ex)
      {
        ex.Data["value"] = value;
        throw;
      }
    }
  }
}
