using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace iutility
{
    /// <summary>
    /// The key/value pairs read from a settings file: UTF-8 text, one KEY=VALUE a line, split at
    /// the first '='. Blank lines, lines starting with '#' and lines without '=' are skipped.
    /// </summary>
    public class PropertyBag
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>
        /// Reads the file into the bag. The key is trimmed; the value loses the spaces after '='
        /// and keeps the rest as written, trailing spaces included.
        /// Where a key names a public field of oTarget, that field is set too, converted to its
        /// type with the invariant culture; a value that does not convert throws.
        /// </summary>
        public void Load(object oTarget, string sFilePath)
        {
            foreach (string sLine in File.ReadAllLines(sFilePath))
            {
                int i = sLine.IndexOf('=');
                if (i < 0 || sLine.TrimStart().StartsWith("#"))
                    continue;
                string sKey = sLine.Substring(0, i).Trim();
                string sValue = sLine.Substring(i + 1).TrimStart();
                values[sKey] = sValue;
                FieldInfo field = oTarget.GetType().GetField(sKey,
                    BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance);
                if (field != null)
                    field.SetValue(oTarget, Convert.ChangeType(sValue, field.FieldType, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// The value the file gave the key, or null where it gave none.
        /// </summary>
        public string Get(string sKey)
        {
            string sValue;
            return values.TryGetValue(sKey, out sValue) ? sValue : null;
        }

        /// <summary>
        /// The value parsed as an int; 0 where the key is missing or its value is no whole number.
        /// </summary>
        public int GetInt(string sKey)
        {
            int iValue;
            return int.TryParse(Get(sKey), NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue) ? iValue : 0;
        }

        /// <summary>
        /// Empties the bag.
        /// </summary>
        public void Clear()
        {
            values.Clear();
        }
    }
}
