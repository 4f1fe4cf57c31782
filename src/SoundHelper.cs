/*
 * Declares two plain data holders for audio. SoundSetting carries start and end volume, time,
 * current time, a callback and an AudioSource. SoundLoopSetting carries a loop mode, counter,
 * volume, exit time and a player.
 */
using UnityEngine;
using System;

public class SoundSetting
{
    public bool isok = true;
    public float start_volme;
    public float end_volme;
    public float time;
    public float now_time;
    public System.Action callback ;
    public AudioSource audioSource;
}

public class SoundLoopSetting
{
    public LoopCountMode mode = LoopCountMode.Normal;
    public int counter = 0;
    public float volume = 1f ;
    public float exitTime = 0;
    public AudioSource player = null;
}
