/*
 * Resolves battle sprites and hit animations from per-level asset bundles. A level's atlas info
 * lists pairs of atlas type and atlas ID. GetNeedAssets turns these into bundle names to fetch,
 * while InitAssets maps each atlas type to the bundle that is actually available. The sprite and
 * animation methods then look up those maps by an element's atlas ID, so InitAssets must run on
 * the shared instance first. Atlas ID 0 skips the maps and loads from the Blocks sprite set.
 */
using System.Collections;
using WelroTro.Data.Customs;
using System.Collections.Generic;
using WelroTro;

public class BattleSpriteLoader
{
	static BattleSpriteLoader _instance;

    /// <summary>
    /// Maps atlas type to sprite bundle name and is filled by InitAssets. It stays null until then,
    /// so a lookup before InitAssets throws.
    /// </summary>
    private Dictionary<int, string> battleAtlas;

    private Dictionary<int, string> battleElementAttachments;

	static string BattleAtlasNamePrefix="battleUI/BattleElement_";

    static string BattleElementAttachmentPrefix = "common/BattleElementAttachment_";

    static string BeAttackAnimationNamePrefix = "broken_";

    /// <summary>
    /// Joins prefix, type and ID: type 3 with ID 5 gives battleUI/BattleElement_3_5.
    /// </summary>
    public static string GetAssetName(int atlasType, int atlasID)
    {
        return BattleAtlasNamePrefix + atlasType + "_" + atlasID;
    }

    public static string GetElementAttachmentAssetName(int atlasType, int atlasID)
    {
        return BattleElementAttachmentPrefix + atlasType + "_" + atlasID;
    }

	public static BattleSpriteLoader GetInstance ()
	{
		if (_instance == null)
			_instance = new BattleSpriteLoader ();
		return _instance;
	}

    public static ArrayList GetNeedAssets(WelroTro.Data.Level.LevelData levelData)
    {

        WelroTro.Data.Level.LevelScoreAndDropsData tempLevelScoreData = WelroTro.Data.Level.LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(levelData.levelManager.levelID);
        string atlasData = tempLevelScoreData.atlasInfo;
        // Entries are split on '&' and fields on '|'. Empty entries, such as the one after a
        // trailing '&', and entries with a single field are skipped. A non-numeric field makes
        // int.Parse throw.
        string[] lines = atlasData.Split('&');
        ArrayList assetNames = new ArrayList();
        for (int kk = 0; kk < lines.Length; kk++)
        {
            if (lines[kk] == string.Empty)
                continue;
            string[] param = lines[kk].Split('|');
            if (param.Length <= 1)
                continue;
            // Each entry yields the sprite bundle name and then the attachment bundle name, both
            // for the exact ID, not any ID 0 fallback.
            assetNames.Add(GetAssetName(int.Parse(param[0]), int.Parse(param[1])));
            assetNames.Add(GetElementAttachmentAssetName(int.Parse(param[0]), int.Parse(param[1])));
        }
        return assetNames;
    }

    public void InitAssets(WelroTro.Data.Level.LevelData levelData)
    {
        battleAtlas = new Dictionary<int, string>();
        battleElementAttachments = new Dictionary<int, string>();
        WelroTro.Data.Level.LevelScoreAndDropsData tempLevelScoreData = WelroTro.Data.Level.LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(levelData.levelManager.levelID);
        string atlasData = tempLevelScoreData.atlasInfo;
        string[] lines = atlasData.Split('&');
        for (int kk = 0; kk < lines.Length; kk++)
        {
            if (lines[kk] == string.Empty)
                continue;
            string[] param = lines[kk].Split('|');
            if (param.Length <= 1)
                continue;
            string tempName = GetAssetName(int.Parse(param[0]), int.Parse(param[1]));
            // If the exact bundle is not loaded, the ID 0 bundle of the same type is registered
            // and loaded instead, and that name is the one stored.
            if (AssetResources.instance.GetAssetBundle(tempName) == null)
            {
                tempName = GetAssetName(int.Parse(param[0]), 0);
                AssetResources.instance.AddAssetName(tempName);
                AssetResources.instance.LoadAssetBundleByName(tempName);
            }
            
            // The map is keyed by atlas type alone, so two entries with the same type make
            // Dictionary.Add throw.
            battleAtlas.Add(int.Parse(param[0]), tempName);

            tempName = GetElementAttachmentAssetName(int.Parse(param[0]), int.Parse(param[1]));
            if (AssetResources.instance.GetAssetBundle(tempName) == null)
            {
                tempName = GetElementAttachmentAssetName(int.Parse(param[0]), 0);
                AssetResources.instance.AddAssetName(tempName);
                AssetResources.instance.LoadAssetBundleByName(tempName);
            }
            
            battleElementAttachments.Add(int.Parse(param[0]), tempName);
        } 
    }

    public UnityEngine.Sprite GetBattleSprie(string imageName, int atlasID)
    {
        string tempAtlasAssetName = string.Empty;
        // A missing key sets the out value to null, which selects the Blocks fallback. Otherwise
        // the image name is looked up in lowercase.
        battleAtlas.TryGetValue(atlasID, out tempAtlasAssetName);

        if (tempAtlasAssetName == null)
            return WelroTro.WelrotroSprite.LoadSprite(imageName, "Blocks");

        UnityEngine.Sprite tempSprite = AssetResources.instance.GetContents<UnityEngine.Sprite>(tempAtlasAssetName, imageName.ToLower());

        return tempSprite;
    }
    
    public UnityEngine.Sprite GetBlockSprite(BlockData blockData)
    {
        if (blockData.atlasID == 0)
            return WelroTro.WelrotroSprite.LoadSprite(blockData.imageName, "Blocks");

        return GetBattleSprie(blockData.imageName, blockData.atlasID);
    }

    public UnityEngine.Sprite GetBlockSprite(string imageName, int atlasID)
    {
        if (atlasID == 0)
            return WelroTro.WelrotroSprite.LoadSprite(imageName, "Blocks");

        return GetBattleSprie(imageName, atlasID);
    }

    public UnityEngine.Sprite GetFenceSprite(FenceData fenceData, int health)
    {
        // A destroyable fence at zero or less health has no sprite.
        if (health <= 0 && fenceData.destory)
        {
            return null;
        }

        string imageName = fenceData.imageName;
        int imageNamei = int.Parse(fenceData.imageName);
        // An even image number uses the sprite of the odd number below it, so 4 becomes 3. A
        // non-numeric name makes int.Parse throw.
        if (imageNamei % 2 == 0)
        {
            imageNamei--;
            imageName = imageNamei.ToString();
        }
        
        // A destroyable fence below full HP gets a health suffix: image 3 at health 2 gives 3_2.
        // At full HP the bare name is used.
        if (fenceData.destory && (health != fenceData.HP))
        {
            imageName = imageName + "_" + health;
        }

        return GetBattleSprie(imageName, fenceData.atlasID);
    }

    public UnityEngine.Sprite GetAttachmentSprite(BlockAttachmentData blockData)
    {
        return null;
    }



    static public string GetBattleElementImageRootName(string imageName)
    {
        // Keeps the text before the first underscore, so 12_3 gives 12. A name with no underscore
        // is returned unchanged.
        string tempImageName=imageName;
        int splitIndex = tempImageName.IndexOf("_");
        if (splitIndex >= 0)
        {
            tempImageName = tempImageName.Remove(splitIndex);
        }

        return tempImageName;
    }

    static public string GetBattleElementActopmName(int healthValue, int fenceV_H)
    {
        // Health 0 is treated as 1. Direction -1 gives the bare number, 1 appends _h and 2 appends
        // _v, so health 0 with direction 1 gives 1_h. Any other direction gives 1.
        if (healthValue == 0)
        {
            healthValue = 1;
        }

        if (fenceV_H == -1)
        {
            return healthValue.ToString();
        }
        else if(fenceV_H == 1)
        {
            return healthValue + "_h";
        }
        else if (fenceV_H == 2)
        {
            return healthValue + "_v";
        }

        return "1";
    }

    public bool BlockBeAttackAnimation(Block block)
    {
        if (block.blockData.atlasID == 0)
            return false;

        string tempAssetBundleName = string.Empty;
        battleElementAttachments.TryGetValue(block.blockData.atlasID, out tempAssetBundleName);

        if (tempAssetBundleName == null)
            return false;

        // The prefab is named by the image root, and the clip is broken_ plus the health, so
        // health 2 plays broken_2 at the block's local position.
        UnityEngine.GameObject tempObject = AssetResources.instance.GetContentsByAssetBundle<UnityEngine.GameObject>(tempAssetBundleName, GetBattleElementImageRootName(block.blockData.imageName));
    
        block.blockManager.particleManager.CreateBattleAnimation(tempObject, block.transform.localPosition, BeAttackAnimationNamePrefix + GetBattleElementActopmName(block.blockData.health, -1));
        return true;
    }

    public bool FenceBeAttackAnimation(Fence fence)
    {
        if (!(fence.data.destory))
        {
            return false;
        }

        if (fence.data.atlasID == 0)
            return false;

        string tempAssetBundleName = string.Empty;
        battleElementAttachments.TryGetValue(fence.data.atlasID, out tempAssetBundleName);
        UnityEngine.GameObject tempObject = AssetResources.instance.GetContentsByAssetBundle<UnityEngine.GameObject>(tempAssetBundleName, GetBattleElementImageRootName(fence.data.imageName));
        if (tempAssetBundleName == null)
            return false;

        // Horizontal fences pass 1 and all others pass 2, so a vertical fence at health 3 plays
        // broken_3_v.
        fence.blockManager.particleManager.CreateBattleAnimation(tempObject, fence.transform.localPosition, BeAttackAnimationNamePrefix + GetBattleElementActopmName(fence.healthValue, (fence.fenceDirection == Fence.FenceDirection.FenceDirectionHorizontal) ? 1 : 2));

        return true;
    }
}
