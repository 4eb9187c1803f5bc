/*
 * Links each wizard step button to a localization key through its Localize attribute.
 */
using Shared.Core.Attributes;

namespace Zenriria.Core.UI.Style.Button
{
    public enum WizardButtonType
    {
        [Localize("Cancel")]
        Cancel,
        [Localize("Previous")]
        Previous,
        [Localize("Next")]
        Next,
        [Localize("Save")]
        Save,
        [Localize("Invite")]
        Invite,
        [Localize("Finalize")]
        Finalize,
        [Localize("CloseDates")]
        CloseDates,
        [Localize("UndoFinalize")]
        UndoFinalize,
        [Localize("RemindMe")]
        RemindMe,
        /// <summary>
        /// The key differs from the member name here; every other member uses its own name as the
        /// key.
        /// </summary>
        [Localize("GiveAvailability")]
        SpecifyAvailability
    }
}
