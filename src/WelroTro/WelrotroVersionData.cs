namespace WelroTro
{
    /// <summary>
    /// One row of the data file version list.
    /// </summary>
    public class WelrotroVersionData
    {
        /// <summary>
        /// Name of the data file (e.g. Block_List.csv)
        /// </summary>
        public string fileName;

        /// <summary>
        /// Version on this device; "1.0.0" is the one shipped with the game, others are stored as version_fileName
        /// </summary>
        public string version;

        /// <summary>
        /// Path of the file in StreamingAssets; empty or "x" when it is not shipped there
        /// </summary>
        public string localPath;
    }
}
