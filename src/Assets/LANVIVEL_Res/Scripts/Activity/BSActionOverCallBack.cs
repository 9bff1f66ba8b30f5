/// <summary>
/// Called when a move or animation is over.
/// </summary>
public delegate void BSActionOverCallBack();
