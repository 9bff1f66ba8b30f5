using System.Collections.Generic;
using WelroTro.Data.Customs;

namespace WelroTro.Data.Level
{
    /// <summary>
    /// One level read from its map file: the level settings, the blocks, fences, grounds and monsters.
    /// The map lists run row by row from the top; x runs to the right and y up from the bottom row.
    /// </summary>
    public class LevelData
    {
        /// <summary>
        /// What stands on one cell of the map at the start.
        /// </summary>
        public class BlockMapData
        {
            public BlockData blockData;
            public BlockAttachmentData blockAttachmentData;
        }

        public LevelManagerData levelManager = new LevelManagerData();
        public LevelScoreAndDropsData.LevelType levelType = LevelScoreAndDropsData.LevelType.Type_NormalLevel;
        public LevelDifficultDataCell difficultData;
        public IList<BlockMapData> blockMapDataList = new List<BlockMapData>();
        public IList<FenceData> fenceHor = new List<FenceData>();
        public IList<FenceData> fenceVer = new List<FenceData>();
        public BlockGroundData[] blockGround;
        public IList<MosterData> levelMoster = new List<MosterData>();

        /// <summary>
        /// Index in the map lists of the cell (x, y); -1 outside the map.
        /// </summary>
        public int GetIndex(int x, int y)
        {
            int width = levelManager.width;
            int height = levelManager.height;
            if (x < 0 || y < 0 || x >= width || y >= height)
            {
                return -1;
            }
            return (height - 1 - y) * width + x;
        }

        public BlockMapData GetBlockMapData(int x, int y)
        {
            int index = GetIndex(x, y);
            if (index < 0 || index >= blockMapDataList.Count)
            {
                return null;
            }
            return blockMapDataList[index];
        }

        public FenceData GetFenceHor(int x, int y)
        {
            return GetFence(fenceHor, x, y);
        }

        public FenceData GetFenceVer(int x, int y)
        {
            return GetFence(fenceVer, x, y);
        }

        public BlockGroundData GetBlockGround(int x, int y)
        {
            int index = GetIndex(x, y);
            if (blockGround == null || index < 0 || index >= blockGround.Length)
            {
                return null;
            }
            return blockGround[index];
        }

        FenceData GetFence(IList<FenceData> fences, int x, int y)
        {
            int index = GetIndex(x, y);
            if (index < 0 || index >= fences.Count)
            {
                return null;
            }
            return fences[index];
        }
    }
}
