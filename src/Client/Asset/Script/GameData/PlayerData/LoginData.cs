/*
 * Remembers how the player last signed in, saved as an integer under LOGIN_LAST_SIGN_TYPE.
 */
namespace WelroTro.Data.PlayerData {
	public class LoginData {
		public LoginData ()
		{
		}
        public enum LoginType
        {
            LoginNone = 0,
            LoginAccount = 1,
            LoginTourist = 2
        }
		
		
        private static LoginType lastLoginType = LoginType.LoginNone;
		public static LoginType LastLoginType {
            get
            {
                // Each read reloads the saved value, so the cached field only mirrors the last
                // read or write.
                lastLoginType = (LoginType)WelrotroSave.GetInt("LOGIN_LAST_SIGN_TYPE");
                return lastLoginType;
            }
			set {
				lastLoginType = value;
                WelrotroSave.SetInt("LOGIN_LAST_SIGN_TYPE", (int)lastLoginType, true);
			}
		}
	}
}
