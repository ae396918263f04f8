/*
 * Saves string arrays, vectors and rotations as JSON strings in ObscuredPrefs and reads them back.
 * Each getter falls back to a default when nothing usable comes back.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Stores arrays, vectors and rotations through ObscuredPrefs, each as one JSON string under its
/// key, so ObscuredPrefs.DeleteKey removes it.
/// </summary>
public static class ObscuredPrefsX
{
    public static void SetStringArray(string key, string[] value)
    {
        Set(key, value);
    }

    public static string[] GetStringArray(string key)
    {
        return Get(key, new string[0]);
    }

    public static void SetVector3(string key, Vector3 value)
    {
        Set(key, new[] { value.x, value.y, value.z });
    }

    public static Vector3 GetVector3(string key)
    {
        // A null result gives a zero vector.
        float[] v = Get(key, new float[3]);
        return new Vector3(v[0], v[1], v[2]);
    }

    public static void SetQuaternion(string key, Quaternion value)
    {
        Set(key, new[] { value.x, value.y, value.z, value.w });
    }

    public static Quaternion GetQuaternion(string key)
    {
        // A null result gives the identity rotation.
        float[] q = Get(key, new[] { 0f, 0f, 0f, 1f });
        return new Quaternion(q[0], q[1], q[2], q[3]);
    }

    static void Set(string key, object value)
    {
        ObscuredPrefs.SetString(key, JsonConvert.SerializeObject(value));
    }

    static T Get<T>(string key, T missing) where T : class
    {
        // The class constraint lets ?? return the caller's default whenever deserialization yields
        // null.
        return JsonConvert.DeserializeObject<T>(ObscuredPrefs.GetString(key)) ?? missing;
    }
}
