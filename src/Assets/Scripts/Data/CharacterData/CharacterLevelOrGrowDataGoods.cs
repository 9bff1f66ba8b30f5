/*
 * Holds one cost entry: a currency type cast from its integer code, an amount and a cost type.
 */
namespace WelroTro.Data.CharacterData
{
	public class CharacterLevelOrGrowDataGoods
	{
		public LinesDefine.CURRENCY_TYPE type;
		public int count;
		public int costType;
	
		public CharacterLevelOrGrowDataGoods (int type_, int count_, int _costType)
		{
			type = (LinesDefine.CURRENCY_TYPE)type_;
			count = count_;
			costType = _costType;
		}
	}
}
