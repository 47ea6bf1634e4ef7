/*
 * Wraps an int lookup code. Implicit conversions both ways let it stand in for an int, so
 * LookupValue v = 7; int i = v; gives 7.
 */
using System;
using System.Globalization;

namespace FendaVan.Sale.BO
{
    /// <summary>查找值：查找表（[DFLookupTypeID]）中一项的编码</summary>
    [Serializable]
    public struct LookupValue
    {
        public LookupValue(int value) { Value = value; }

        public int Value { get; private set; }

        public static implicit operator LookupValue(int value) { return new LookupValue(value); }
        public static implicit operator int(LookupValue value) { return value.Value; }
        /// <summary>
        /// Formats with the invariant culture, so the text does not change with the current
        /// culture.
        /// </summary>
        public override string ToString() { return Value.ToString(CultureInfo.InvariantCulture); }
    }
}
