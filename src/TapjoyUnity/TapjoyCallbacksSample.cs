namespace TapjoyUnity 
{
	/// <summary>
	/// Provides Unity-specific callbacks in the event a Fyber advertisement is being served via the Tapjoy Offerwall.
	/// </summary>
	public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
	{
		/// <summary>
		/// If you have your own internal User UIDs available, this function 
		/// is a good place to return them so that they are accessible
		/// from the Fyber Publisher Dashboard for later use - for example, for Server Callback.
		/// </summary>
		public override string GetFyberUserId ()
		{
			// Your UID or Username (can be alphanumeric), that's how you will identify the user.
			return string.Empty;
		}
	}
}
