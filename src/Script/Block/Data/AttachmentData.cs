/*
 * Holds one attachment type as read from the attachment CSV.
 */
namespace WelroTro.Data.Customs{
	public class AttachmentData
	{
		public	int		ID;
		public	int		HP;
		public	string	ENName;
		public	string	CNName;
		public	string	createSound;
		public	int		baseScore;
	}
}
