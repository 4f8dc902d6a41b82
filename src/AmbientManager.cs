/*
 * Plays the kitchen's ambient sound while the kitchen is running.
 */
using DarkTonic.MasterAudio;
using LanleTix;
using UnityEngine;

public class AmbientManager : TemporalSingleton<AmbientManager>
{
    [SerializeField]
    private string ambientSoundGroup = "KitchenAmbient";

    public void TurnOn()
    {
        MasterAudio.PlaySound(ambientSoundGroup);
    }

    public void CloseAllSounds()
    {
        MasterAudio.StopAllOfSound(ambientSoundGroup);
    }
}
