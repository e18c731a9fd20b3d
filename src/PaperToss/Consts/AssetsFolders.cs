/*
 * Relative folder path for level configs, kept as a compile-time constant.
 */
namespace PaperToss.Consts
{
    public static class AssetsFolders
    {
        public const string LEVELS = "Configs/Levels";
    }
}
