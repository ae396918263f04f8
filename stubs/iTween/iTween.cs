// Stand-in for iTween: MoveTo and RotateTo put the target position and rotation in place at once.
using System;
using System.Collections;
using UnityEngine;

public static class iTween
{
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        target.transform.position = Read(args, target.transform.position);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        target.transform.eulerAngles = Read(args, target.transform.eulerAngles);
    }

    /// <summary>
    /// Only the x, y and z keys are read, and iTween's position key is ignored here.
    /// </summary>
    static Vector3 Read(Hashtable args, Vector3 current)
    {
        return new Vector3(Read(args, "x", current.x), Read(args, "y", current.y), Read(args, "z", current.z));
    }

    static float Read(Hashtable args, string key, float current)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;
    }
}
