using UnityEngine;
using WelroTro;

/// <summary>
/// A base class for all RPOrder
/// </summary>
public class RPOrderBase
{
	//For calling back
	protected WelrotroGameLayerDelegate gameCallBack;

	/// <summary>
	/// Subclasses treat a non-null error or a null result as a network failure.
	/// </summary>
	public string error;
	public string result;

	public RPOrderBase()
	{

	}

	/// <summary>
	/// The default does nothing, so the callback runs only when a subclass overrides this.
	/// </summary>
	public virtual void ParseJson()
	{

	}
}
