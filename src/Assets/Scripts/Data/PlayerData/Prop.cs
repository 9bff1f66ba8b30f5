namespace WelroTro.Data.PlayerData
{
    /// <summary>
    /// Item ids the game code names directly (the rest come from Item_Data).
    /// </summary>
    public class Prop
    {
        public static class ProID
        {
            // ticket that resets the timed challenge map
            public const int PROP_Scout = 34;
        }
    }
}
