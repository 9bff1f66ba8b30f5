/*
 * Holds one pending asset request, its callback, result and ready flag.
 */
using UnityEngine;

namespace WelroTro{
	public class WelrotroAssetBundleResultData  {

		public string resultName;
		public WelrotroAssetBundleDelegate resultDelegate;
		public GameObject resultOBJ;
		public bool isReturn;
	}
}
