/*
 * Maps an enum value to localized text through its LocalizeAttribute key, yielding null when the
 * lookup or its Key is null.
 */
namespace Zenriria.Core.Extensions {
    using System;
    using Shared.Core.Attributes;
    using Shared.Core.Extensions;

    public static class EnumExtensions {
        public static string Localize(this Enum value) {
            return value.GetAttribute<LocalizeAttribute>()?.Key?.Localize();
        }
    }
}
