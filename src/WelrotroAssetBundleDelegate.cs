using UnityEngine;

namespace WelroTro{
	/// <summary>
	/// Result of looking up an asset bundle object: found or not, the object, and the message when not found.
	/// </summary>
	public delegate void WelrotroAssetBundleDelegate(bool isBackGameObject, GameObject resultOBJ, string message);
}
