// Stand-in for Microsoft's Small Basic Primitive: a Small Basic value, held as text or as an array.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.SmallBasic.Library
{
    public struct Primitive
    {
        private readonly string text;
        private readonly Dictionary<string, Primitive> items;

        private Primitive(string text, Dictionary<string, Primitive> items)
        {
            this.text = text;
            this.items = items;
        }

        public static implicit operator Primitive(double value)
        {
            return new Primitive(value.ToString(CultureInfo.InvariantCulture), null);
        }

        public static implicit operator Primitive(string value)
        {
            return new Primitive(value, null);
        }

        public static implicit operator double(Primitive value)
        {
            double number;
            double.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            return number;
        }

        /// <summary>
        /// Always adds as numbers, so text that is not a number counts as 0; Small Basic instead
        /// joins the two texts when either is not a number.
        /// </summary>
        public static Primitive operator +(Primitive a, Primitive b)
        {
            return (double)a + (double)b;
        }

        public static Primitive operator -(Primitive a, Primitive b)
        {
            return (double)a - (double)b;
        }

        public static Primitive operator *(Primitive a, Primitive b)
        {
            return (double)a * (double)b;
        }

        public static Primitive operator /(Primitive a, Primitive b)
        {
            return (double)a / (double)b;
        }

        public static Primitive operator <(Primitive a, Primitive b)
        {
            return FromBoolean((double)a < (double)b);
        }

        public static Primitive operator >(Primitive a, Primitive b)
        {
            return FromBoolean((double)a > (double)b);
        }

        public static Primitive operator <=(Primitive a, Primitive b)
        {
            return FromBoolean((double)a <= (double)b);
        }

        public static Primitive operator >=(Primitive a, Primitive b)
        {
            return FromBoolean((double)a >= (double)b);
        }

        public static Primitive operator ==(Primitive a, Primitive b)
        {
            return FromBoolean((double)a == (double)b);
        }

        public static Primitive operator !=(Primitive a, Primitive b)
        {
            return FromBoolean((double)a != (double)b);
        }

        public static Primitive op_And(Primitive a, Primitive b)
        {
            return FromBoolean(ConvertToBoolean(a) && ConvertToBoolean(b));
        }

        public static bool ConvertToBoolean(Primitive p)
        {
            return string.Equals(p.ToString(), "true", StringComparison.OrdinalIgnoreCase);
        }

        public static Primitive SetArrayValue(Primitive value, Primitive array, Primitive index)
        {
            Dictionary<string, Primitive> items = array.items == null ? new Dictionary<string, Primitive>() : new Dictionary<string, Primitive>(array.items);
            items[index.ToString()] = value;
            return new Primitive(null, items);
        }

        public static Primitive GetArrayValue(Primitive array, Primitive index)
        {
            Primitive value;
            if (array.items != null && array.items.TryGetValue(index.ToString(), out value))
            {
                return value;
            }
            return new Primitive();
        }

        /// <summary>
        /// An array gives empty text here, unlike Small Basic, which writes out its keys and
        /// values.
        /// </summary>
        public override string ToString()
        {
            return text ?? "";
        }

        private static Primitive FromBoolean(bool value)
        {
            return value ? "True" : "False";
        }
    }
}
