using Zenriria.Model;

namespace Zenriria
{
	/// <summary>
	/// The confirmation screen after signing up: the older LoginConfirmationFragment does the job (shows the
	/// address that was registered, lets the user use another one or continue once it is confirmed).
	/// </summary>
	public class NewLoginConfirmationFragment : LoginConfirmationFragment
	{
		public NewLoginConfirmationFragment(RegisterDevice registerDevice)
		{
			RegisterDevice = registerDevice;
		}

		public RegisterDevice RegisterDevice { get; private set; }
	}
}
