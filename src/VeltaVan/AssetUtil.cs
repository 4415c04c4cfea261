/*
 * Builds asset paths from a bare name by filling fixed folder and extension patterns. Only
 * GetDataTableAsset puts the streaming assets folder in front. Some patterns add an extension; the
 * UI prefab, widget, CG and scene patterns return the name without one.
 */
using UnityEngine;

namespace VeltaVan
{
    public static class AssetUtil
    {
        /// <summary>
        /// Read once, when the class is first used. The trailing slash lets data table paths be
        /// appended directly.
        /// </summary>
        private static string streamingAssetsPath = Application.streamingAssetsPath + "/";
        private static string persistentDataPath = Application.persistentDataPath;

        public static string GetConfigAsset(string assetName, bool fromTxt = true)
        {
            // Example: "Stage" gives Configs/Stage.txt, and with fromTxt false gives
            // Configs/Stage.bytes.
            return string.Format("Configs/{0}.{1}", assetName, fromTxt ? "txt" : "bytes");
        }

        public static string GetDataTableAsset(string assetName, bool fromTxt = true)
        {
            return streamingAssetsPath + string.Format("DataTables/{0}.{1}", assetName, fromTxt ? "txt" : "bytes");
        }

        public static string GetDictionaryAsset(string assetName)
        {
            return string.Format("Localization/{0}/Dictionaries/{1}.xml", "", assetName);
        }

        public static string GetFontAsset(string assetName)
        {
            return string.Format("Fonts/{0}.ttf", assetName);
        }

        public static string GetMusicAsset(string assetName)
        {
            return string.Format("Musics/{0}.mp3", assetName);
        }

        public static string GetSoundAsset(string assetName, bool fromMp3 = true)
        {
            return string.Format("Sounds/{0}.{1}", assetName, fromMp3 ? "mp3" : "wav");
        }

        public static string GetPrefabAsset(string assetName)
        {
            return string.Format("Prefabs/{0}.prefab", assetName);
        }

        public static string GetUIPerfabAsset(string assetName)
        {
            return string.Format("UI/UIPrefabs/{0}", assetName);
        }

        public static string GetUIWidgetAsset(string assetName) {
            return string.Format("UI/UIPrefabs/UIWidget/{0}", assetName);
        }

        public static string GetUISoundAsset(string assetName, bool fromMp3 = true)
        {
            return string.Format("UI/UISounds/{0}.{1}", assetName, fromMp3 ? "mp3" : "wav");
        }

        public static string GetVoiceAsset(string assetName)
        {
            return string.Format("Voices/{0}.wav", assetName);
        }

        /// <summary>
        /// Defaults to the GameScene folder, unlike SceenManager.LoadScene, whose alias defaults to
        /// false. Example: ("SGLevel1", true) gives GameMain/Scenes/GameScene/SGLevel1, and
        /// ("Loading", false) gives GameMain/Scenes/Loading.
        /// </summary>
        public static string GetSceneAsset(string assetName, bool alias = true)
        {
            if (alias)
            {
                return string.Format("GameMain/Scenes/GameScene/{0}", assetName);
            }
            else
            {
                return string.Format("GameMain/Scenes/{0}", assetName);
            }
        }

        public static string GetCGAsset(string assetName) {
            return string.Format("Sprites/CG/{0}",assetName);
        }
        public static string GetCGDirectory()
        {
            return "Sprites/CG" ;
        }
    }
}
