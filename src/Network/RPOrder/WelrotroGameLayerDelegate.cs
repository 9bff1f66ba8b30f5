namespace WelroTro
{
	/// <summary>
	/// Tells the game layer the result of an RPOrder: success and the objects it parsed (may be null).
	/// </summary>
	public delegate void WelrotroGameLayerDelegate(bool isSuccess, object[] objs);
}
