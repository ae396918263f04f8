using UnityEngine;

/// <summary>
/// Base of the turrets: TimeOfAttack holds the Time.time of the last action, TimeSince tells
/// whether interval seconds have passed since a given time.
/// </summary>
public class IntervalClass : MonoBehaviour
{
    protected float TimeOfAttack;

    protected bool TimeSince(float since, float interval)
    {
        return Time.time - since >= interval;
    }
}
