using LitJson;

/// <summary>
/// The player as the native SDK knows him (reported after login, passed with each payment).
/// </summary>
public class GameUser
{
    public string userId;

    public GameUser(string userId)
    {
        this.userId = userId;
    }

    //handed to the native side as JSON
    public override string ToString()
    {
        return JsonMapper.ToJson(this);
    }
}
