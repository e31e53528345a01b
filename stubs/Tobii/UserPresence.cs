// Stand-in for the Tobii Unity SDK's UserPresence.
namespace Tobii.Gaming
{
	public enum UserPresence
	{
		Present,
		NotPresent,
	}

	public static class UserPresenceExtensions
	{
		public static bool IsUserPresent(this UserPresence userPresence)
		{
			return userPresence == UserPresence.Present;
		}
	}
}
