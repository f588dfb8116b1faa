using System;

namespace Daldadex.Common.Utils
{
    /// <summary>
    /// Conversions of grid and query values.
    /// </summary>
    public static class Extensions
    {
        /// <summary>0 for null, DBNull, empty or unreadable text.</summary>
        public static decimal ToDecimal(this object value)
        {
            return SupportMethod.ToDecimal(value, 0);
        }

        public static DateTime ToDateTime(this object value, DateTime fallback)
        {
            DateTime result;
            if (value == null || value == DBNull.Value) return fallback;
            if (value is DateTime) return (DateTime)value;
            return DateTime.TryParse(value.ToString(), out result) ? result : fallback;
        }

        public static string ToString(this object value, string fallback)
        {
            return SupportMethod.ToString(value) ?? fallback;
        }

        public static Guid ToGuid(this object value, Guid fallback)
        {
            Guid result;
            if (value == null || value == DBNull.Value) return fallback;
            if (value is Guid) return (Guid)value;
            return Guid.TryParse(value.ToString(), out result) ? result : fallback;
        }

        /// <summary>
        /// The id as the bytes of a CHAR(16) CHARACTER SET OCTETS column, for native queries:
        /// FirebirdClient stores a Guid in the byte order of its text form.
        /// </summary>
        public static byte[] ToFireBird(this Guid id)
        {
            return id.ToByteArray(true);
        }
    }
}
