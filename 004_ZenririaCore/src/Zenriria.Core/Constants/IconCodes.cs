/*
 * Holds compile-time string constants, one short code of hexadecimal digits per icon name. Because
 * they are const, their values are copied into calling assemblies at compile time, so those
 * assemblies must be rebuilt after a change.
 */
namespace Zenriria.Core.Constants {
    public static class IconCodes {
        public const string Search = "1f50d";
        public const string Copy = "1f4cb";
        public const string Filter = "22bd";
        public const string Mobile = "1f4f1";
        public const string FBMessenger = "e901";
        public const string Megaphone = "1f4e2";
        public const string Recent = "27f3";
        public const string Crown = "1f451";
        public const string User = "1f464";
        public const string Settings = "1f527";
        public const string Yes = "2714";
        public const string Maybe = "2753";
        public const string No = "274c";
        public const string Picker = "1f4cc";
        public const string Add = "2795";
        public const string Heart = "2764";
        public const string Edit = "270e";
        public const string Route = "1f697";
        public const string MenuHorizontal = "22ef";
        public const string GPS = "1f30d";
        public const string MessageBubble = "1f4ac";
        public const string Closed = "1f512";
        /// <summary>
        /// ArrowBack and ArrowNext use an uppercase B while the other codes are lowercase, so
        /// case-sensitive comparisons must match that case.
        /// </summary>
        public const string ArrowBack = "2B60";
        public const string ArrowNext = "2B62";
    }
}
