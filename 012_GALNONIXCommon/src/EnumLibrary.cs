using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GALNONIX.Common
{
    public static class EnumLibrary
    {
        public static IEnumerable<KeyValuePair<T, string>> ListOf<T>(bool formatSpacing = false)
        {
            // Values come in declaration order; aliased members repeat, and ToList materialises
            // the list so each enumeration does not re-query Enum.GetValues.
            return (from T p in Enum.GetValues(typeof(T))
                select new KeyValuePair<T, string>(p,
                    formatSpacing ? FormatSpacing(p.ToString()) : p.ToString())).ToList();
        }

        /// <summary>
        /// Inserts a space before each upper-case letter not already preceded by one, so
        /// "OrderPending" becomes "Order Pending" and "ABC" becomes "A B C".
        /// </summary>
        public static string FormatSpacing(string input)
        {
            //we need valid values or an empty return
            if (string.IsNullOrWhiteSpace(input))
                return string.Empty;

            //alokate a new string with 2 times the lenght of the input
            StringBuilder output = new StringBuilder(input.Length*2);

            //add the first char 
            output.Append(input[0]);

            //start at the second the char iterate through all chars
            for (int i = 1; i < input.Length; i++)
            {
                //if its an upper case
                if (char.IsUpper(input[i]) &&
                    //if the previous char isnt a space
                    input[i-1] != ' ')
                {
                    //then space that upper-case char
                    output.Append(' ');
                }

                //add the char to the output
                output.Append(input[i]);
            }

            //return the output
            return output.ToString();
        }

        public static T ParseEnum<T>(string value)
        {
            // Case-insensitive; throws on null, empty or unmatched text, unlike the overload that
            // takes a default.
            return (T) Enum.Parse(typeof (T), value, true);
        }

        public static T ParseEnum<T>(string value, T defaultValue) where T: struct
        {
            try
            {
                T ret;
                // Numeric strings such as "99" also parse even when no member has that value.
                if (!Enum.TryParse(value, true, out ret))
                    return defaultValue;

                return ret;
            }
            catch (Exception)
            {
                // Any failure, including T not being an enum, falls back to the default instead of
                // throwing.
                return defaultValue;
            }
        }
        public static int GetEnumEntries<T>() where T: struct, IConvertible
        {
            if (!typeof(T).IsEnum) throw new ArgumentException("T must be an enumerated type");
            // Counts names, not distinct values, so aliased members are each counted.
            return Enum.GetNames(typeof(T)).Length;
        }
    }
}
