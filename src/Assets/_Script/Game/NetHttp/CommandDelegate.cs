namespace WelroTro.HttpCommand
{
	/// <summary>
	/// Called when a binary HttpCommand request is over.
	/// </summary>
	public delegate void CommandDelegate();

	/// <summary>
	/// Called when a binary HttpCommand request is over, with the value it read (-1 when the request failed).
	/// </summary>
	public delegate void CommandDelegateInt(int value);
}
