/*
 * Extension methods that cut and overwrite parts of a string by marker text or by position, and
 * pull the first number out of text. When the end marker is missing, the two marker-based
 * SubstringAt overloads return the input unchanged, or null when bReturnNull is set.
 */
using System;
using System.Linq;

namespace StringSpace
{
    public static class CStr
    {
        public static string SubstringAt(this string str, string beginswith, string endswith, bool bReturnNull = false)
        {
            // A missing start marker makes the result begin at the start of the text.
            int i1 = str.IndexOf(beginswith);
            if (i1 < 0) i1 = -beginswith.Length;
            // The end marker is searched only after the start marker, so for "a [b] c" with "["
            // and "]", i1=2, i2=4, and the result is "b".
            int i2 = str.IndexOf(endswith, i1+beginswith.Length);
            if (i2 < 0)
            {
                if (bReturnNull) return null;
                else return str;
            }
            i1 += beginswith.Length;
            return str.Substring(i1, i2-i1);
        }

        public static string SubstringAt(this string str, string endswith, bool bReturnNull = false)
        {
            int i = str.IndexOf(endswith);
            if (i < 0)
            {
                if (bReturnNull) return null;
                else return str;
            }
            return str.Substring(0, i);
        }

        public static string SubstringAt(this string str, int word0, int nwords = 1)
        {
            // Splits on spaces, commas and period-space, dropping empty pieces; word0 is
            // zero-based.
            var words = str.Split(new string[] { " ", ",", ". " }, StringSplitOptions.RemoveEmptyEntries);
            string strret = "";

            // Joins up to nwords words with single spaces; a word0 past the last word gives an
            // empty string.
            for (int i = word0; i < words.Count() && i < word0+nwords; i++)
            {
                if (i != word0) strret += ' ';
                strret += words[i];
            }

            return strret;
        }
        public static string ReplaceAt(this string str, int i, string replacewith)
        {
            if (i < 0) return str;
            // An index at or past the end appends replacewith with no padding.
            if (str.Length < i + 1)
            {
                str += replacewith;
            }
            else
            {
                if (replacewith == "") return str;
                char[] cstr = str.ToCharArray();
                int j;
                // Overwrites characters in place from i onward: for "abc", i=1 and "XYZ", X and Y
                // are written and the leftover Z is appended, giving "aXYZ".
                for (j = 0;i < str.Length && j < replacewith.Length; j++, i++)
                {
                    cstr[i] = replacewith[j];
                    
                }
                str = new string(cstr);

                if (j < replacewith.Length) str += replacewith.Substring(j);


            }
            return str;

        }
        public static string ReplaceAt(this string str, string beginswith, string endswith, string replacewith)
        {
            int i1 = str.IndexOf(beginswith);
            if (i1 < 0) return str+replacewith;
            int i2 = str.IndexOf(endswith, i1 + beginswith.Length);

            if (i2 < 0)
            {
                i2 =  str.Length-1;
            }
            else i2 += endswith.Length-1;

            // The span runs from the start marker through the end marker, or to the end of the
            // text, and every occurrence of that span's text is replaced.
            return str.Replace(str.Substring(i1, i2-i1+1), replacewith);
        }

        /// <summary>
        /// extracts the first number from a string, rounded to an integer
        /// </summary>
        public static int? ToInt(this string str)
        {
            if (str == null) return null;
            string strint = "";
            foreach (char ch in str)
            {
                // Gathers only the first run of digits, signs, dots and commas; "abc 12.6 kg"
                // gives "12.6", which rounds to 13.
                if (Char.IsDigit(ch) || ch == '-' || ch == '.' || ch == '+' || ch ==',')
                {
                    strint += ch;
                    continue;
                }
                if (strint != "") break;

            }
            double x;
            if (double.TryParse(strint, out x))
                return Convert.ToInt32(Math.Round(x, 0, MidpointRounding.AwayFromZero));
            return null;
        }
        


    }
}
