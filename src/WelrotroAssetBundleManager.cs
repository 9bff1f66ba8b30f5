using UnityEngine;

using System.Collections.Generic;

namespace WelroTro{
	/// <summary>
	/// Static front over AssetResources that maps short logical bundle names to folder paths before
	/// loading bundles, fetching assets or returning loaded bundles. Each method applies its own
	/// mapping, so a name can be prefixed in one method and not in another. GetContents also
	/// retries with a second lookup when the first returns null.
	/// </summary>
	public class WelrotroAssetBundleManager{
		
		static Dictionary<string, AssetBundle> assetBundleMap = new Dictionary<string, AssetBundle>();
		
		/// <summary>
		/// Loads the asset bunld.
		/// </summary>
		/// <returns><c>true</c>, if asset bunld was loaded, <c>false</c> otherwise.</returns>
		/// <param name="name">Name.</param>
		public static bool LoadAssetBunld(string name) {
	        if (string.IsNullOrEmpty(name)) {
				return false;
			}
			// Only these two names get a prefix here; all others pass through unchanged.
			if (name == "Blocks" || name == "PublicTexture") {

				name = "atlas/" + name;
			}
			AssetResources.instance.LoadAssetBundleByNameCoroutine(name, false,true,false);
			return true;
		}
		
		public static T GetContents<T>(string _name, string _assetName = "")  where T : Object{
			if (string.IsNullOrEmpty (_name)) {
				return null;
			}

			// Keeps the unmapped name so the fallback below can still test for "Blocks".
			string name = _name;

			if (_name == "Blocks" || _name == "PublicTexture") {

				_name = "atlas/" + _name;
			}
			else if(_name == "Activity"){

				_name = "activity/" + _name;
			}
			else if(_name == "ShareWeiBoImages"){
				
				_name = "shareWeiBo/" + _name;
			}
			else if (_name == "MapElementsGuide") {

				_name = "mapElementsGuide/" + _name;

			}
			else if (_name == "FiveStar") {
	            _name = "fiveStar/" + _name;
			}
			else if(_name == "ActivityBg")
            {
                // Here the asset name, not the bundle name, forms the path; with an empty
                // _assetName the path is just "activity/".
                _name = "activity/" + _assetName;
            }
            else if (_name == "battleUI")
            {
                _name = "battleUI/" + _assetName;
            }
			
			// Asset names are lowercased before every lookup.
			T contents =  AssetResources.instance.GetContents<T>(_name, _assetName.ToLower());
			if(contents == null)
			{
                if (name == "Blocks")
                {
                    // A missing Blocks atlas falls back by view version: SD picks Blocks_A, any
                    // other value Blocks_B.
                    if (ViewVersonManager.instance.viewVersonType == ViewVersonManager.ViewVersonType.SD)
                    {
                        _name = "atlas/Blocks_A";
                    }
                    else
                    {
                        _name = "atlas/Blocks_B";
                    }
                    contents = AssetResources.instance.GetContents<T>(_name, _assetName.ToLower());
                }
                else
                {
                    // Other misses retry through the main-asset lookup with the same mapped name.
                    contents = AssetResources.instance.GetContentsByMainAssete<T>(_name, _assetName.ToLower());
                }
			}
			return contents;
		}
		
		/// <summary>
		/// Gets the asset bunld.
		/// </summary>
		/// <returns>The asset bunld.</returns>
		/// <param name="name">Name.</param>
		public static AssetBundle GetAssetBunld(string name) {
	        if (string.IsNullOrEmpty(name)) {
				return null;
			}
			// Only Blocks, PublicTexture and Activity are prefixed here.
			if (name == "Blocks" || name == "PublicTexture") {
				
				name = "atlas/" + name;
			} else if (name == "Activity"){
				
				name = "activity/" + name;
			}
			return AssetResources.instance.GetAssetBundle(name);
		}
	}
}
