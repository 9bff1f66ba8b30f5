using UnityEngine;
using WelroTro;

/// <summary>
/// Key/value store of this device (over the local save). The store counts as installed once it
/// is marked with this device's id; data copied from another device is not read.
/// </summary>
public class UserDefaultCS
{
	private const string KeyPrefix = "UserDefault_";
	private const string InstallKey = KeyPrefix + "DeviceID";

	private static UserDefaultCS _instance = null;
	public static UserDefaultCS GetInstance()
	{
		if (_instance == null)
		{
			_instance = new UserDefaultCS();
		}
		return _instance;
	}

	private UserDefaultCS()
	{
		if (!WelrotroSave.HasKey(InstallKey))
		{
			WelrotroSave.SetString(InstallKey, SystemInfo.deviceUniqueIdentifier, true);
		}
	}

	public bool isDeviceInstalled()
	{
		return WelrotroSave.GetString(InstallKey).Equals(SystemInfo.deviceUniqueIdentifier);
	}

	public bool HasStringKey(string key)
	{
		return WelrotroSave.HasKey(KeyPrefix + key);
	}

	public string ReadStringForKey(string key)
	{
		return WelrotroSave.GetString(KeyPrefix + key);
	}

	public void WriteStringForKey(string key, string value)
	{
		WelrotroSave.SetString(KeyPrefix + key, value, true);
	}
}
