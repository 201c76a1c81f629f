/*
 * REPLACEMENT for the MacRegister library, which cannot be had here, with only the members that
 * APKReport calls: the licence settings in MacRegister.ini and the user's (Dutch) texts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MacRegister.Helper;

namespace MacRegister
{
    public enum IniGroups
    {
        [StringValue("LICENSE")] LICENSE
    }

    public enum IniEntries
    {
        [StringValue("NAME")] NAME,
        [StringValue("ADDRESS")] ADDRESS,
        [StringValue("CITY")] CITY,
        [StringValue("INIT")] INIT
    }

    /// <summary>Reads MacRegister.ini in the application's base directory.</summary>
    public class MacRegisterIni
    {
        private readonly string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MacRegister.ini");

        /// <summary>The value of entry in [group]; "" when the file, group or entry is missing.</summary>
        public string GetValue(string group, string entry)
        {
            if (!File.Exists(path))
                return "";
            string current = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                    current = line.Substring(1, line.Length - 2).Trim();
                else if (eq > 0 && string.Equals(current, group, StringComparison.OrdinalIgnoreCase)
                         && string.Equals(line.Substring(0, eq).Trim(), entry, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(eq + 1).Trim();
            }
            return "";
        }
    }

    public static class MacRegisterLanguage
    {
        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "WAIT_PRINTING", "Bezig met afdrukken, even geduld . . ." },
            { "REPORT_NO_PRINTER", "Er is geen printer gevonden." },
            { "REPORT_NO_DATA", "Er zijn geen gegevens om af te drukken." }
        };

        /// <summary>The text for key in the user's language; an unknown key gives the key itself.</summary>
        public static string GetText(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }
    }
}

namespace MacRegister.Helper
{
    /// <summary>The name under which an enum member stands in the INI file.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StringValueAttribute : Attribute
    {
        public StringValueAttribute(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }

    public static class EnumExtensions
    {
        public static string GetStringValue(this Enum value)
        {
            var attributes = (StringValueAttribute[])value.GetType().GetField(value.ToString())
                .GetCustomAttributes(typeof(StringValueAttribute), false);
            return attributes.Length > 0 ? attributes[0].Value : value.ToString();
        }
    }
}
