/*
 * Holds a named width by height grid with an integer layer array and JSON properties.
 */
using LitJson;

namespace WelroTro.Data.Customs{
	public class CustomsData
	{
		public	int[]	layerData;
		public	string	name;
		public	int		height;
		public	int		width;
		public	JsonData	properties;
	}
}
