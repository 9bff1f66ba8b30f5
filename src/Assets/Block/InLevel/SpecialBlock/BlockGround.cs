/*
 * Represents one destructible floor tile on the battle grid. Its sprite name is the base image
 * name plus its current health. Each new attack lowers that health, and at zero the tile adds its
 * base score, clears its slot in BlockGroundManager and destroys its GameObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WelroTro;

public class BlockGround: MonoBehaviour
{
	public	BlockGroundData data;

	public	int	position_X;
	public	int	position_Y;
	public	string imageName = "粘液";
	public	BlockGroundManager	groundManager;

	public	int	lastAttackIndex = 0;
	public	SpriteRenderer spriteRender;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public	void	GotoPosition()
	{
		Vector2 position = groundManager.blockManager.blockEvent.GetPositionOfBlockPosition (new Vector2(position_X,position_Y));
		transform.localPosition = new Vector3(position.x, position.y, 0);
		transform.localScale = Vector3.one;
	}

	public	void	SetGroundData(BlockGroundData data_)
	{
		data = data_;
		ShowAttachmentData ();
	}
	
	public	void	ShowAttachmentData()
	{
		ChangetState ();
	}

	public	void	ChangetState()
	{
		// Cuts the name at the first underscore before adding the new health, so a tile named X_3
		// becomes X_2 after one hit.
		int index = imageName.IndexOf ("_");
		if (index >= 0) {
			imageName = imageName.Remove (index);
		}

		imageName += "_" + data.healthValue;
		spriteRender.sprite =  WelrotroSprite.LoadSprite (imageName, "Blocks");
	}

	public	void	BeAttack(int attackIndex, int attackValue)
	{
		// Ignores a hit that carries the same attackIndex as the previous one, so one clear
		// damages the tile once.
		if (lastAttackIndex == attackIndex) {
			return;		
		}


		lastAttackIndex = attackIndex;
		data.healthValue -= attackValue;

		if (data.healthValue <= 0) {
			Debuger.Log ("地板消除时获得的基础分数::::::_score"+data.baseScore);
			groundManager.blockManager.battleLogic.AddSocre(data.baseScore,0);
			groundManager.DestroyBlockGround (this);
			Destroy (gameObject);
		} else {
			ChangetState ();
		}
	}
}
