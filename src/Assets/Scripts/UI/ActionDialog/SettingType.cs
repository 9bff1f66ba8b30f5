/// <summary>
/// Tab of the setting dialog
/// </summary>
public enum SettingType
{
    Type_Sound,
    Type_User,
    Type_Other,
}
