/*
 * Holds one fence's table data; level parsing sets dire to HORIZONTAL or VERTICAL by the fence
 * layer it came from.
 */
namespace WelroTro.Data.Customs {
    public class FenceData {
        public enum FENCE_DIRE {
            HORIZONTAL = 0,
            VERTICAL = 1,
        }

        //方块编号
        public int ID;

        public FENCE_DIRE dire;

        //方块图片
        public string imageName;

        public int HP;

        public bool destory;

        public string matchSound;

        public int baseScore;

        public int atlasID;
    }
}
