/*
 * Appends str after a delimiter only if the text does not already contain it as a substring: "a,b"
 * plus "c" with "," gives "a,b,c", while "ab" plus "b" stays "ab".
 */
using System;
using System.Linq;

namespace StringSpace
{
    public static class CStrExt
    {
        /// <summary>
        /// Concatenates strings uniquely
        /// </summary>
        public static string UConcat(this string this_str, string str, string delim = "")
        {
            if (string.IsNullOrEmpty(this_str))
            {
                this_str = str;
            }
            else if (!this_str.Contains(str)) this_str = this_str + delim + str;

            return this_str;
        }

       
    }
}
