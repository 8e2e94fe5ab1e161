/*
 * Converts values between in-app "no value" markers and database nulls in both directions.
 * ValidateDbValue turns markers (-1 numbers, extreme dates, blank strings) into DBNull before
 * writing. The Retrieve methods turn DBNull back into defaults and parse values that arrive as
 * strings. Each int -1 thus round-trips as DBNull and back.
 */
using System;

namespace MelviVan.Common
{
    public class SqlDataUtils
    {
        public static object ValidateDbValue(object Field)
        {
            if (Field is DateTime)
            {
                // The third test compares against the SQL datetime lower bound after converting it
                // to text and parsing it back.
                if ((DateTime)Field == DateTime.MinValue || (DateTime)Field == DateTime.MaxValue || (DateTime)Field == DateTime.Parse(System.Data.SqlTypes.SqlDateTime.MinValue.ToString()))
                {
                    return DBNull.Value;
                }
            }
            else if (Field is int)
            {
                // Only -1 counts as "no value"; other negative numbers pass through.
                if ((int)Field == -1)
                {
                    return DBNull.Value;
                }
            }
            else if (Field is double)
            {
                if ((double)Field == -1)
                {
                    return DBNull.Value;
                }
            }
            else if (Field is string)
            {
                // Whitespace-only text becomes DBNull; other text is stored trimmed, e.g. "  ab "
                // becomes "ab".
                if (((string)Field).Trim() == "")
                {
                    return DBNull.Value;
                }
                else return Field.ToString().Trim();
            }

            // Other types, and values that are not markers, are returned unchanged.
            return Field;
        }
        public static object RetrieveDbValue(object Field, object defaultValue)
        {
            // Only DBNull.Value matches; a C# null is returned as is.
            if (Field == DBNull.Value)
            {
                return defaultValue;
            }
            else
            {
                return Field;
            }
        }
        public static string RetrieveDbString(object Field)
        {
            if (Field == DBNull.Value)
            {
                return "";
            }
            else
            {
                return Field.ToString();
            }
        }
        public static DateTime RetrieveDbDate(object Field)
        {
            if (Field == DBNull.Value)
            {
                return DateTime.MinValue;
            }
            else
            {
                if (Field is string)
                {
                    // Text that cannot be parsed throws FormatException.
                    return DateTime.Parse(Field.ToString());
                }
                else
                {
                    return (DateTime)Field;
                }
            }
        }
        public static int RetrieveDbInt(object Field)
        {
            if (Field == DBNull.Value)
            {
                return -1;
            }
            else
            {
                if (Field is string)
                {
                    return Int32.Parse(Field.ToString());
                }
                else
                {
                    // Only a boxed Int32 unboxes here; a boxed long throws InvalidCastException.
                    return (Int32)Field;
                }
            }
        }
        public static double RetrieveDbDec(object Field)
        {
            double db;
            if (Field == DBNull.Value)
            {
                return -1;
            }
            else
            {
                if (Field is string)
                {
                    // Unlike the int and date readers, unparseable text yields -1 instead of
                    // throwing.
                    if (Double.TryParse(Field.ToString(), out db))
                    {
                        return db;
                    }
                    return -1;
                }
                else
                {
                    // Any convertible number works, e.g. a boxed 2.5m gives 2.5.
                    return Convert.ToDouble(Field);
                }
            }
        }
    }
}
