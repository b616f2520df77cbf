/*
 * Drives the engine sound's pitch from the static steering flags in Move and keeps playback
 * matched to the SoundFx preference. FixedUpdate raises pitch toward MaxPitch while either flag is
 * set and lowers it toward StartingPitch otherwise. LateUpdate starts or stops the clip each frame
 * to follow the stored preference, so a sound toggle made elsewhere takes effect here without any
 * message.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class CarSoundController : MonoBehaviour
{
    public int StartingPitch;

    public float MaxPitch;

    public float TimeToIncrease;

    public float TimeToDecrease;

    public CarSoundController()
    {
        StartingPitch = 1;
        MaxPitch = 1.8F;
        TimeToIncrease = 1F;
        TimeToDecrease = 0.7F;
    }

    public virtual void Start()
    {
        audio.pitch = StartingPitch;
        if (PlayerPrefs.GetInt("SoundFx", 1) == 1)
        { audio.Play(); }
    }

    public virtual void FixedUpdate()
    {
        if (Move.CarMoveLeft)
        {
            if (! (audio.pitch >= MaxPitch))
            { audio.pitch += Time.deltaTime / TimeToIncrease; }
        }
        else
        {
            if (Move.CarMoveRight)
            {
                if (! (audio.pitch >= MaxPitch))
                { audio.pitch += Time.deltaTime / TimeToIncrease; }
            }
            else
            {
                if (! (audio.pitch <= StartingPitch))
                { audio.pitch -= Time.deltaTime / TimeToDecrease; }
            }
        }
    }

    public virtual void LateUpdate()
    {
        if (PlayerPrefs.GetInt("SoundFx", 1) != 1 && audio.isPlaying)
        {
            audio.Stop();
        }
        else
        {
            if (PlayerPrefs.GetInt("SoundFx", 1) == 1 && ! audio.isPlaying)
            { audio.Play(); }
        }
    }

    public virtual void Main()
    {
    }
}
