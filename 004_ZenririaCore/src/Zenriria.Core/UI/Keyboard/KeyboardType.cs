/*
 * Four keyboard kinds numbered 0 to 3 explicitly, with Default as 0.
 */
namespace Zenriria.Core.UI.Keyboard {
    public enum KeyboardType {
        Default = 0,
        EmailAddress = 1,
        Password = 2,
        NumberPad = 3,
    }
}
