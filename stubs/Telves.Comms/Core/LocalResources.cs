// Stand-in for the device-communication library Telves.Comms: helpers for values kept in resources and control tags.

using System;
using System.Globalization;

namespace Telves.Comms.Core
{
    public static class LocalResources
    {
        // A tag value (number, enum or numeric text) as a number.
        public static long Convert_Type(object value)
        {
            if (value == null)
                return 0;
            if (value is Enum)
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            return Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }
    }
}
