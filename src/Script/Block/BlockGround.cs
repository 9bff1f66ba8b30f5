/*
 * Holds one floor tile's data. CopyData gives each placed tile its own object, so damage to it
 * leaves the template untouched.
 */
using UnityEngine;

public class BlockGroundData
{
	public	int	ID;
	public	int	baseScore;
	public	string	imageName;
	public	int		healthValue = 3;
	public	static	BlockGroundData	CopyData(BlockGroundData oldData)
	{
		BlockGroundData newData = new BlockGroundData ();
		newData.healthValue = oldData.healthValue;
		newData.ID = oldData.ID;
		newData.imageName = oldData.imageName;
		newData.baseScore = oldData.baseScore;
		return newData;
	}
}
