/*
 * None, Back and Forward, numbered 0 to 2 explicitly, with None as the default value.
 */
namespace Zenriria.Core.Models.Wizard {
    public enum WizardAction {
        None = 0,
        Back = 1,
        Forward = 2
    }
}
