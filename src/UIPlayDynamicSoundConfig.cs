/*
 * Holds named sound bundles in an asset loaded lazily from Resources. The first read of Instance
 * also builds a static key-to-bundle dictionary that TryGetValue answers from.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPlayDynamicSoundConfig : ScriptableObject
{
    [System.Serializable]
    public class SoundConfig
    {
        public AudioClip audioClip;
        public float volume = 1.0f;
        public float pitch = 1.0f;
    }

    [System.Serializable]
    public class SoundBundle
    {
        public string key;
        public List<SoundConfig> configs;

        /// <summary>
        /// Starts at -1 so the first read returns index 0; with three configs, reads return 0, 1,
        /// 2, 0 and so on.
        /// </summary>
        private int currentConfig = -1;

        public SoundConfig nextConfig {
            get {
                if (configs == null || configs.Count == 0) {
                    return null;
                }

                // Taking the modulo after the increment keeps the index in range even if the list
                // has shrunk since the last read.
                currentConfig = (currentConfig + 1) % configs.Count;
                return configs[currentConfig];
            }
        }
    }

    public List<SoundBundle> bundles;

    private const string configAssetName = "UIPlayDynamicSoundConfig";
    private const string configPath = "LocalDataModel";
    private const string configExtension = ".asset";

    private static UIPlayDynamicSoundConfig instance;
    private static Dictionary<string, SoundBundle> bundleDict;

    public static UIPlayDynamicSoundConfig Instance {
        get {
            if (instance == null) {
                string resourcesAssetPathName = string.Format("{0}/{1}", configPath, configAssetName);
                // Loads LocalDataModel/UIPlayDynamicSoundConfig from a Resources folder.
                instance = Resources.Load(resourcesAssetPathName) as UIPlayDynamicSoundConfig;

                if (instance == null) {
                    // Without the asset, an empty config is created so every lookup returns null
                    // instead of failing.
                    instance = ScriptableObject.CreateInstance<UIPlayDynamicSoundConfig>();
                    instance.bundles = new List<SoundBundle>();
                }

                bundleDict = new Dictionary<string, SoundBundle>();
                foreach (var soundBundle in instance.bundles) {
                    // With duplicate keys the first bundle wins, and later ones are only logged.
                    if (bundleDict.ContainsKey(soundBundle.key)) {
                        Log.Warning("UIPlayDynamicSoundConfig: Duplicated key {0}. Skipping!!!", soundBundle.key);
                    } else {
                        bundleDict.Add(soundBundle.key, soundBundle);
                    }
                }
            }

            return instance;
        }
    }

    public SoundBundle TryGetValue(string key) {
        // Returns null until Instance has been read once, because only that getter builds the
        // dictionary.
        if (bundleDict == null) {
            return null;
        }

        return bundleDict.TryGetValue(key);
    }
}
