// Stand-in for Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes): an int kept xor-ed with a random key, and prefs kept through PlayerPrefs.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [System.Serializable]
    public struct ObscuredInt
    {
        [SerializeField] int key;
        [SerializeField] int hiddenValue;

        ObscuredInt(int value)
        {
            key = System.Random.Shared.Next();
            hiddenValue = value ^ key;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.hiddenValue ^ value.key;
        }

        public override string ToString()
        {
            return ((int)this).ToString();
        }
    }

    public static class ObscuredPrefs
    {
        /// <summary>
        /// Values go straight to PlayerPrefs as plain entries, unlike Anti-Cheat Toolkit's
        /// ObscuredPrefs, which encrypts what it stores.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public static void DeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }
    }
}
