/*
 * Resolves the on-disk cache folders for ad images and checks for files in them. The root comes
 * from the GAME_AD_CACHE environment variable or a default folder, normalized to end with exactly
 * one "/", and icons live in its icon subfolder. The static constructor creates both folders
 * before first use.
 */
using System.IO;

namespace Lantevan.BannerAd
{
    public class GameAdCache
    {
        static GameAdCache()
        {
            EnsureFolder();
        }

        public static string CACHE_ROOT
        {
            get
            {
                // Recomputed on every read, so "x", "x/" and "x//" all give "x/"; a changed
                // environment variable moves the root without creating the new folders.
                return (System.Environment.GetEnvironmentVariable("GAME_AD_CACHE") ?? "/sdcard/.gameAd/").TrimEnd('/') + "/";
            }
        }

        public static string CACHE_ICON_ROOT
        {
            get
            {
                return CACHE_ROOT + "icon/";
            }
        }

        public static void EnsureFolder()
        {
            // An I/O failure here throws from the static constructor, and every later use of this
            // type then throws as well.
            if (!Directory.Exists(CACHE_ROOT))
            {
                Directory.CreateDirectory(CACHE_ROOT);
            }
            if (!Directory.Exists(CACHE_ICON_ROOT))
            {
                Directory.CreateDirectory(CACHE_ICON_ROOT);
            }
        }

        public static bool ExistIcon(string fileName)
        {
            return File.Exists(CACHE_ICON_ROOT + fileName);
        }

        public static bool Exist(string filename)
        {
            return File.Exists(CACHE_ROOT + filename);
        }
    }
}
