namespace WelroTro
{
	/// <summary>
	/// Shared game definitions.
	/// </summary>
	public class Define
	{
		/// <summary>
		/// How a guide step ended (1 is the server's "done" status).
		/// </summary>
		public enum EventGuildStatus
		{
			IsFinish = 1,
			IsCancle = 2,
		}
	}
}
