using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Zenriria.Core
{
    public static class EnumHelper
    {
        /// <summary>
        /// The [Description] of an enum value (of any of its names), or its name where it has none.
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {
            var attribute = value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(field => value.Equals(field.GetValue(null)))
                .Select(field => field.GetCustomAttribute<DescriptionAttribute>())
                .FirstOrDefault(item => item != null);
            return attribute == null ? value.ToString() : attribute.Description;
        }
    }
}
