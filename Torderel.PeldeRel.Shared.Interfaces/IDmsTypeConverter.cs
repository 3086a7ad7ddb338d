/*
 * Converts values between types, such as INI and registry text into bool or enum values, and
 * any value into its text.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    public interface IDmsTypeConverter
    {
        object ConvertTo(object value, Type targetType);

        TTarget ConvertTo<TSource, TTarget>(TSource value);
    }
}
