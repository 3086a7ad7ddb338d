/*
 * The program's type converter. A null or DBNull value becomes the target's default (null for a
 * nullable type). Text becomes bool from "true"/"false" or from a whole number (zero is false),
 * an enum from a member name in any case, or a Guid; numbers become enums by value. Any value
 * becomes text through its invariant-culture form, so an enum gives its member name. Everything
 * else goes through Convert.ChangeType with the invariant culture.
 */
using System;
using System.Globalization;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    [DmsService(typeof(IDmsTypeConverter))]
    public class DmsTypeConverter : IDmsTypeConverter
    {
        public TTarget ConvertTo<TSource, TTarget>(TSource value)
        {
            return (TTarget)ConvertTo(value, typeof(TTarget));
        }

        public object ConvertTo(object value, Type targetType)
        {
            if (targetType == null)
                throw new ArgumentNullException(nameof(targetType));

            var nullableOf = Nullable.GetUnderlyingType(targetType);
            if (value == null || value is DBNull)
                return targetType.IsValueType && nullableOf == null ? Activator.CreateInstance(targetType) : null;

            var type = nullableOf ?? targetType;
            if (type.IsInstanceOfType(value))
                return value;
            if (type == typeof(string))
                return Convert.ToString(value, CultureInfo.InvariantCulture);

            if (value is string text)
            {
                text = text.Trim();
                if (type == typeof(bool))
                    return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number)
                        ? number != 0
                        : bool.Parse(text);
                if (type.IsEnum)
                    return Enum.Parse(type, text, true);
                if (type == typeof(Guid))
                    return Guid.Parse(text);
            }
            if (type.IsEnum)
                return Enum.ToObject(type, value);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
