using System.Collections;

namespace WelroTro.Data.Level
{
    /// <summary>
    /// The settings of a level (the "map_level_data" layer of its map file): targets, moves, colours and scenery.
    /// </summary>
    public class LevelManagerData
    {
        public int _levelID;
        public string levelName = string.Empty;
        public int maxScore;
        public int width;
        public int height;

        // targets of the level
        public int misBlue;
        public int misGreen;
        public int misPurple;
        public int misRed;
        public int misYellow;
        public int misBox;
        public int misMonster;
        public int misDiamond;
        public int misBomb;
        public int misBlockGround;
        public int misBlockDropObstacle;
        public int misBlockKeyCage;

        public int levelCostEnergy;
        public int levelMoves;
        public int levelMonster;

        // rounds in which each colour may drop (-1,-1 never; 0,0 always)
        public int lack_BlueMin;
        public int lack_Blue_Max;
        public int lack_GreenMin;
        public int lack_Green_Max;
        public int lack_PurpleMin;
        public int lack_Purple_Max;
        public int lack_RedMin;
        public int lack_Red_Max;
        public int lack_YellowMin;
        public int lack_Yellow_Max;

        public int initblock;
        public int firstblock_id;

        // sprite names of the grass around the board
        public ArrayList grassIDs = new ArrayList();
        // cage health by cell: Vector3(x, y, health)
        public ArrayList cageHPs = new ArrayList();

        public string map_sence_1;
        public string map_sence_2;
        public string map_sence_sky;
        public float level_degree_of_difficulty;

        public int levelID
        {
            get { return _levelID; }
            set { _levelID = value; }
        }
    }
}
