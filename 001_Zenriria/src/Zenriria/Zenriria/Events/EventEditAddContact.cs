namespace Zenriria
{
	/// <summary>
	/// The add-participant screen of the one-page event editor: the wizard's screen for a new participant.
	/// </summary>
	public class EventEditAddContact : EventEditStepParticipantsNew
	{
	}
}
