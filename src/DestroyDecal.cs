using UnityEngine;
using DG.Tweening;

/// <summary>
/// Keeps a decal for liveTime seconds, fades it over fadeTime seconds, then destroys it.
/// </summary>
public class DestroyDecal : MonoBehaviour
{
    public float liveTime = 3;       					// Time to live
    public float fadeTime = 3;              			// Time for fade
    public bool changeLiveTimeWithQuality = false;

    void Start()
    {    																	  // Run
        StartCoroutine( SmoothSteppin ( fadeTime ) ); // Fade object
    }

    System.Collections.IEnumerator SmoothSteppin(float duration)
    {                             // Fade
		// Quality levels 0 to 2 override the Inspector liveTime with 90, 120 or 150 seconds. Any
		// other level keeps the Inspector value.
		if (changeLiveTimeWithQuality) {
			switch (QualitySettings.GetQualityLevel ()) {
			case 0:
				liveTime = 90;
				break;
			case 1:
				liveTime = 120;
				break;
			case 2:
				liveTime = 150;
				break;
			}
		}
        yield return new WaitForSeconds( liveTime );				  			  // Wait time to live
        float timer = 0.0f;                                           // Set timer

        // SmoothStep eases Fade from 1 to 0. With a duration of 3, Fade is 0.5 at 1.5 seconds.
        while( timer <= duration )                               // While timer does not reach duration
        {
            GetComponent<ThreeEyedGames.Decal>().Fade = Mathf.SmoothStep( 1.0f, 0.0f, timer / duration ); // Fade out
            timer += Time.deltaTime;                          // Increment timer
            yield return null;
        }

        Destroy( gameObject );                                        // Destroy if fade is over
    }
}
