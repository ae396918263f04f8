using UnityEngine;

/// <summary>
/// The player's own hit sounds.
/// </summary>
public class PlayerSounds : MonoBehaviour
{
    public AudioSource acidDamageSound;

    public void AcidDamage()
    {
        acidDamageSound.Play();
    }
}
