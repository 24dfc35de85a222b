using UnityEngine;

/// <summary>
/// Plays the game's music and sound effects. Clips are set in the scene and picked by the numbers
/// the callers pass; a clip left empty plays nothing.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
    [Header("Audio Sources")]
    public AudioSource BackgroundSoundSource;
    public AudioSource EffectsSoundSource;
    public AudioSource RunSoundSource;
    public AudioSource CarSoundSource;

    [Header("Clips")]
    // Indexed by (int)GameManager.SoundState.
    public AudioClip[] stateSounds;
    // 0: footstep, 1: attack.
    public AudioClip[] playerSounds;
    // 2: gun, 5: car wreck, 8: tree and hydrant, 9: prop, 12: horn, 13: laugh.
    public AudioClip[] otherSounds;
    // 1: villain blow.
    public AudioClip[] humanSounds;
    // 2: alien death.
    public AudioClip[] npcSounds;
    public AudioClip maleDeathSound;
    public AudioClip femaleDeathSound;
    public AudioClip bulletImpactSound;

    protected override void Awake()
    {
        base.Awake();
        // Made on demand, the manager has no sources of its own yet.
        if (BackgroundSoundSource == null)
        {
            BackgroundSoundSource = gameObject.AddComponent<AudioSource>();
        }
        if (EffectsSoundSource == null)
        {
            EffectsSoundSource = gameObject.AddComponent<AudioSource>();
        }
        if (RunSoundSource == null)
        {
            RunSoundSource = gameObject.AddComponent<AudioSource>();
        }
        if (CarSoundSource == null)
        {
            CarSoundSource = gameObject.AddComponent<AudioSource>();
        }
    }

    public void MuteSound()
    {
        EffectsSoundSource.mute = true;
        RunSoundSource.mute = true;
        CarSoundSource.mute = true;
    }

    public void UnMuteSound()
    {
        EffectsSoundSource.mute = false;
        RunSoundSource.mute = false;
        CarSoundSource.mute = false;
    }

    public void MuteMusic()
    {
        BackgroundSoundSource.mute = true;
    }

    public void UnMuteMusic()
    {
        BackgroundSoundSource.mute = false;
    }

    // Music of that state, looped.
    public void setGameLevelSounds(GameManager.SoundState state)
    {
        AudioClip clip = GetClip(stateSounds, (int)state);
        if (clip != null)
        {
            BackgroundSoundSource.clip = clip;
            BackgroundSoundSource.loop = true;
            BackgroundSoundSource.Play();
        }
    }

    // Plays the clip of GameManager's current sound state.
    public void PlaySound()
    {
        GameManager.SoundState state = SingeltonBase<GameManager>.Instance.currentSoundState;
        if (state != GameManager.SoundState.NONE)
        {
            PlayClip(EffectsSoundSource, GetClip(stateSounds, (int)state));
        }
    }

    public void playPlayerSound(int index)
    {
        // The footstep runs on its own source, so stopRunSound can cut it when the player halts.
        if (index == 0)
        {
            AudioClip clip = GetClip(playerSounds, index);
            if (clip != null)
            {
                RunSoundSource.clip = clip;
                RunSoundSource.Play();
            }
        }
        else
        {
            PlayClip(EffectsSoundSource, GetClip(playerSounds, index));
        }
    }

    public void playOtherSound(int index)
    {
        PlayClip(EffectsSoundSource, GetClip(otherSounds, index));
    }

    public void playHumanSound(int index)
    {
        PlayClip(EffectsSoundSource, GetClip(humanSounds, index));
    }

    public void playNPCSound(int index)
    {
        PlayClip(EffectsSoundSource, GetClip(npcSounds, index));
    }

    public void DeathSounds(string gender)
    {
        if (gender.Equals("female"))
        {
            PlayClip(EffectsSoundSource, femaleDeathSound);
        }
        else
        {
            PlayClip(EffectsSoundSource, maleDeathSound);
        }
    }

    public void BulletImpactSound()
    {
        PlayClip(EffectsSoundSource, bulletImpactSound);
    }

    public void stopRunSound()
    {
        RunSoundSource.Stop();
    }

    // Switches the traffic's engine sound off and on, e.g. while the pause dialog is up.
    public void CarSoundHandling(bool isOn)
    {
        CarSoundSource.mute = !isOn;
    }

    AudioClip GetClip(AudioClip[] clips, int index)
    {
        if (clips == null || index < 0 || index >= clips.Length)
        {
            return null;
        }
        return clips[index];
    }

    void PlayClip(AudioSource source, AudioClip clip)
    {
        if (clip != null)
        {
            source.PlayOneShot(clip);
        }
    }
}
