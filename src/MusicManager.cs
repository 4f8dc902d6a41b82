/*
 * Plays the game's music through the Master Audio groups of its two sources, the main menu music
 * and the kitchen radio. A source is muted or unmuted at once, or the menu music is faded out over
 * fadeDuration seconds.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using LanleTix;
using UnityEngine;

public class MusicManager : Singleton<MusicManager>
{
    public enum MusicMode
    {
        MainMenu,
        Radio
    }

    private class FadeHandle : IAudioOperationHandle
    {
        public bool Completed { get; set; }
    }

    [SerializeField]
    private float fadeDuration = 1f;

    [SerializeField]
    private float radioVolume = 1f;

    public MusicMode CurrentMode { get; private set; }

    private static string GroupName(MusicMode mode) => mode == MusicMode.MainMenu ? "MainMenuMusic" : "RadioMusic";

    /// <summary>
    /// Plays the source's music, at once or after fading the current source out.
    /// </summary>
    public void ChangeMusicSource(MusicMode mode, bool forceChangeNoWait = false)
    {
        if (forceChangeNoWait)
        {
            MasterAudio.StopAllOfSound(GroupName(CurrentMode));
            PlaySource(mode);
        }
        else
        {
            StartCoroutine(ChangeAfterFade(mode));
        }
    }

    private IEnumerator ChangeAfterFade(MusicMode mode)
    {
        yield return FadeOut(CurrentMode, new FadeHandle());
        MasterAudio.StopAllOfSound(GroupName(CurrentMode));
        PlaySource(mode);
    }

    private void PlaySource(MusicMode mode)
    {
        CurrentMode = mode;
        MasterAudio.SetGroupVolume(GroupName(mode), 1f);
        MasterAudio.PlaySound(GroupName(mode));
    }

    public IAudioOperationHandle DecreaseMenuMusic()
    {
        FadeHandle handle = new FadeHandle();
        StartCoroutine(FadeOut(MusicMode.MainMenu, handle));
        return handle;
    }

    private IEnumerator FadeOut(MusicMode mode, FadeHandle handle)
    {
        float startVolume = MasterAudio.GetGroupVolume(GroupName(mode));

        for (float elapsed = 0f; elapsed < fadeDuration; elapsed += Time.unscaledDeltaTime)
        {
            MasterAudio.SetGroupVolume(GroupName(mode), Mathf.Lerp(startVolume, 0f, elapsed / fadeDuration));
            yield return null;
        }

        MasterAudio.SetGroupVolume(GroupName(mode), 0f);
        handle.Completed = true;
    }

    public void InstantMute(MusicMode mode)
    {
        MasterAudio.SetGroupVolume(GroupName(mode), 0f);
    }

    public void InstantUnmute(MusicMode mode)
    {
        MasterAudio.SetGroupVolume(GroupName(mode), 1f);
    }

    public void IncreaseRadio()
    {
        MasterAudio.SetGroupVolume(GroupName(MusicMode.Radio), radioVolume);
    }
}
