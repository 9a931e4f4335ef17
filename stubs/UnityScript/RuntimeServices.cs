// Stand-in for the Boo runtime's RuntimeServices: the dynamic conversions, equality and string
// addition that UnityScript compiles its untyped code into.
using System;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            MethodInfo cast = FindConversion(value.GetType(), value.GetType(), toType) ?? FindConversion(toType, value.GetType(), toType);
            if (cast != null) return cast.Invoke(null, new[] { value });
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType))
                return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
            throw new InvalidCastException("Cannot coerce " + value.GetType().Name + " to " + toType.Name + ".");
        }

        private static MethodInfo FindConversion(Type owner, Type fromType, Type toType)
        {
            foreach (MethodInfo method in owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                if ((method.Name == "op_Implicit" || method.Name == "op_Explicit") && method.ReturnType == toType
                    && method.GetParameters()[0].ParameterType.IsAssignableFrom(fromType))
                    return method;
            }
            return null;
        }

        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == rhs) return true;
            if (lhs == null || rhs == null) return false;
            if (IsNumeric(lhs) && IsNumeric(rhs))
                return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
            return lhs.Equals(rhs);
        }

        public static int UnboxInt32(object value)
        {
            if (value is int number) return number;
            return Numeric(value).ToInt32(CultureInfo.InvariantCulture);
        }

        public static float UnboxSingle(object value)
        {
            if (value is float number) return number;
            return Numeric(value).ToSingle(CultureInfo.InvariantCulture);
        }

        public static bool ToBool(object value)
        {
            if (value == null) return false;
            if (value is bool flag) return flag;
            if (IsNumeric(value)) return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
            if (value is string text) return text.Length != 0;
            return true;
        }

        public static string op_Addition(string lhs, string rhs)
        {
            return lhs + rhs;
        }

        public static string op_Addition(string lhs, object rhs)
        {
            return lhs + rhs;
        }

        private static bool IsNumeric(object value)
        {
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return true;
            }
            return false;
        }

        private static IConvertible Numeric(object value)
        {
            if (value == null || !IsNumeric(value))
                throw new InvalidCastException("Cannot unbox " + (value == null ? "null" : value.GetType().Name) + " as a number.");
            return (IConvertible)value;
        }
    }
}
