using UnityEngine;

namespace WelroTro{
	/// <summary>
	/// Loads the game's sprites: from an atlas asset bundle (Blocks, PublicTexture, Activity...)
	/// when one is named and loaded, else through Resources.
	/// </summary>
	public class WelrotroSprite{

		/// <summary>
		/// Loads a sprite.
		/// </summary>
		/// <param name="name">its path under Resources, or its name in the package</param>
		/// <param name="packageName">the asset bundle holding it; null for a Resources path</param>
		public static Sprite LoadSprite(string name, string packageName = null) {
			if (string.IsNullOrEmpty(packageName)) {
				return Resources.Load<Sprite>(name);
			}
			return LoadSpriteByPath(packageName + "/", name, packageName);
		}

		/// <summary>
		/// Loads a sprite from the package, or from path + name under Resources when the package does not hold it.
		/// </summary>
		public static Sprite LoadSpriteByPath(string path, string name, string packageName) {
			Sprite sprite = null;
			if (!string.IsNullOrEmpty(packageName) && AssetResources.instance != null) {
				sprite = WelrotroAssetBundleManager.GetContents<Sprite>(packageName, name);
			}
			if (sprite == null) {
				sprite = Resources.Load<Sprite>(path + name);
			}
			return sprite;
		}
	}
}
