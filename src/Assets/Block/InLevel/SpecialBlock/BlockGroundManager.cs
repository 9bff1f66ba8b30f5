/*
 * Builds and tracks the floor tiles of the level grid. LoadGroundsFormData visits every cell,
 * creates a BlockGround wherever the level data defines one and stores it in a row-major array. It
 * then sets the top board and background sprites and moves the board for copy levels. Each clear
 * attacks a tile with damage 1, and a tile at zero health calls DestroyBlockGround, which empties
 * its slot and lowers the floor-tile target.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using WelroTro;
public class BlockGroundManager : MonoBehaviour {
	public	BlockManager	blockManager;

	public	BlockGround		groundPrefab;

	public	Transform	groundParent;

	public	BlockGround[] grounds;

	public	SpriteRenderer	spriteRenderTopBorad_RB;
	public	SpriteRenderer	spriteRenderTopBackground_RB;
	
	public	SpriteRenderer	spriteRenderTopBorad_TG;
	public	SpriteRenderer	spriteRenderTopBackground_TG;

	public	Sprite			copyLevelBackSprite;
	public	Sprite			copyLeveBoardSprite;

	private	Vector3			copyLevelBoardPos = new Vector3(-0.036f,2.72f,-0.1f);
	private	Vector3			copyLevelBoardScale = new Vector3(1f,0.96f,1f);


	// Use this for initialization
	void Start () {

	}

	public	void	LoadGroundsFormData()
	{

		// Cells with no ground data stay null in this array.
		grounds = new BlockGround[BattleLogic.MAP_SIZE_X * BattleLogic.MAP_SIZE_Y];
		for (int index = 0; index < grounds.Length; index++) {
			// Row-major order: for a width of 9, index 20 gives x 2 and y 2.
			int x = index % BattleLogic.MAP_SIZE_X;
			int y = index / BattleLogic.MAP_SIZE_X;

			BlockGroundData data = blockManager.battleLogic.currentLevelData.GetBlockGround(x,y);
			if(data != null)
			{
				BlockGround  _ground = Instantiate(groundPrefab) as BlockGround;
				_ground.transform.parent = groundParent;
				_ground.groundManager = this;
				_ground.position_Y = y;
				_ground.position_X = x;
				_ground.SetGroundData(data);
				_ground.GotoPosition();
				grounds[index] = _ground;
			}
		}

		// These coroutines finish within StartCoroutine because GetSpriteByUrl never waits. The
		// sprite is chosen by the current battle UI index, falling back to variant 1 from
		// Resources.
		StartCoroutine(GetSpriteByUrl("Tittle_", "battleUI", GetBattleBasicUIIndex, spriteRenderTopBorad_RB));
		StartCoroutine(GetSpriteByUrl("BattleGround_" ,"battleUI",GetBattleBasicUIIndex,spriteRenderTopBackground_RB));
		
		if(blockManager.battleLogic.levelType == WelroTro.Data.Level.LevelScoreAndDropsData.LevelType.Type_CopyLevel)
		{
			spriteRenderTopBorad_TG.transform.localPosition = copyLevelBoardPos;
			spriteRenderTopBorad_TG.transform.localScale = copyLevelBoardScale;
		}
	}

	public	int GetBattleBasicUIIndex
	{
		get{ return BattleLogic.getBattleBasicUIIndex (); }
	}
	
	public IEnumerator GetSpriteByUrl(string _assetName, string _assetBundleName, int _index, SpriteRenderer render) 
	{
		Sprite _sprite = WelrotroSprite.LoadSprite(_assetName + _index, "battleUI");
		if (_sprite == null) 
		{
			_sprite = Resources.Load<Sprite> ("BattleSencesUI/BattleBasicUI/" +  _assetName + "1");
		}
		render.sprite = _sprite;
		yield break;
	}

	/// <summary>
	/// Returns null for a cell without a tile or for coordinates that GetIndex rejects.
	/// </summary>
	public	BlockGround	GetBlockGround(int x,int y)
	{
		int index = GetIndex (x, y);
		if (index == -1) {
			return null;		
		}
		return grounds [index];
	}
	/// <summary>
	/// Needs grounds filled by LoadGroundsFormData. Returns -1 for negative coordinates or an index
	/// past the array end, otherwise y times MAP_SIZE_X plus x.
	/// </summary>
	public	int	GetIndex(int x ,int y)
	{
		if (x < 0 || y < 0) {
			return -1;		
		}
		int index = y * BattleLogic.MAP_SIZE_X + x;
		if (index >= grounds.Length) {
			return -1;		
		}
		return index;
	}

	public	void	AttackBlockGround(int attackIndex,Block block)
	{
		BlockGround		ground = GetBlockGround (block.blockPosition_X, block.blockPosition_Y);
		if (ground != null) {
			//一次消除传入的伤害为1
			ground.BeAttack(attackIndex,1);		
		}
	}
	public	void	DestroyBlockGround(BlockGround ground)
	{
		int index = GetIndex (ground.position_X, ground.position_Y);
		// Lowers the floor target once for each tile removed at a valid index.
		if(index >= 0)
		{
			grounds[index] = null;
			blockManager.battleLogic.targetManager.SubTargetNum(LevelTarget.TargetType.TargetBlockGround, 1);
		}
	}
}
