namespace WelroTro.HttpCommand
{
	/// <summary>
	/// Tells the game whether a PHP request succeeded.
	/// </summary>
	public delegate void CommandDelegateGameCallBack(bool isSuccess);

	/// <summary>
	/// Tells a listener the state the server check gave for one function (mail, sign, shop ...).
	/// </summary>
	public delegate void CommandDelegateGameCheckCallBack(int status);

	/// <summary>
	/// Hands the server answer (or the error) to the parser, with the game's callback to call after it.
	/// </summary>
	public delegate void CommandDelegateServerBackResult(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack);

	/// <summary>
	/// Tells the caller the error of a request (null when it succeeded).
	/// </summary>
	public delegate void CommandDelegateSeverStateCallBack(string error);
}
