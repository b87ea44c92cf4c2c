/*
 * Represents one row of a two-column string table holding English and French text, both trimmed on
 * construction. Columns can be read by index (0 = EN, 1 = FR) or by name, and any other index or
 * name gives an empty string.
 */
using System;
using UnityEngine;

namespace Google2u
{
    [Serializable]
    public class StringTableRow : IGoogle2uRow
    {
        public string _EN;
        public string _FR;

        /// <summary>
        /// The string id is not stored; only the two translations are kept.
        /// </summary>
        public StringTableRow(string __STRING_ID, string __EN, string __FR)
        {
            _EN = __EN.Trim();
            _FR = __FR.Trim();
        }

        public int Length
        {
            get { return 2; }
        }

        public string this[int i]
        {
            get { return GetStringDataByIndex(i); }
        }

        public string GetStringDataByIndex(int index)
        {
            string result = string.Empty;
            switch (index)
            {
            case 0:
                result = _EN.ToString();
                break;
            case 1:
                result = _FR.ToString();
                break;
            }
            return result;
        }

        public string GetStringData(string colID)
        {
            string result = string.Empty;
            switch (colID)
            {
            case "EN":
                result = _EN.ToString();
                break;
            case "FR":
                result = _FR.ToString();
                break;
            }
            return result;
        }

        /// <summary>
        /// For example, a row with "Play" and "Jouer" prints as "{EN : Play} {FR : Jouer} ".
        /// </summary>
        public override string ToString()
        {
            string result = string.Empty;
            result += "{EN : " + _EN.ToString() + "} ";
            result += "{FR : " + _FR.ToString() + "} ";
            return result;
        }
    }
}
