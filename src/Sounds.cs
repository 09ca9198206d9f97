/*
 * Singleton that gathers every AudioSource in the scene by GameObject name, keeps the one named
 * "music" apart, and plays effects by name or by TYPE, gated by the SOUND and MUSIC flags in
 * GameInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Sounds {

    /// <summary>
    /// Each value is played under its lower-case name, so TYPE.EVOLVE needs an AudioSource object
    /// named "evolve".
    /// </summary>
    public enum TYPE {
        COLLECT0,
        WIN,
        NOBUY,
        KICK,
        LOSE,
        BUY,
        EAT,
        BUCKET,
        EVOLVE,
        OPEN,
        BUTTON
    }

    private AudioSource music;
    private Dictionary<String, AudioSource> sounds = new Dictionary<string, AudioSource>();

    private Sounds() { }

    static private Sounds instance = null;
    public static Sounds getIns() {
        if (instance == null)
            reinit();

        return instance;
    }

    /// <summary>
    /// Replaces the instance and rescans the scene, dropping references to the sources found
    /// before.
    /// </summary>
    public static void reinit() {
        instance = new Sounds();
        instance.loadAndPlayMusic();
    }

    public void loadAndPlayMusic() {
        // Sources with the same name overwrite each other, and the last one found wins; a source
        // named "music" must exist, or the lookup below throws KeyNotFoundException.
        AudioSource[] arr = GameObject.FindObjectsOfType<AudioSource>();
        foreach (AudioSource audioSource in arr) {
            this.sounds[audioSource.name] = audioSource;
        }

        this.music = sounds["music"];
        this.sounds.Remove("music");

        this.checkSoundsOn();
        this.checkMusicOn();
    }

    public void playSound(String key) {
        if ((bool)GameInfo.get(GameInfo.TYPE.SOUND) == false)
            return;

        // PlayOneShot lets repeated calls overlap instead of restarting the clip.
        this.sounds[key].PlayOneShot(this.sounds[key].clip);
    }

    public void playSound(Sounds.TYPE type) {
        this.playSound(type.ToString().ToLower());
    }

    public void playRandomCollect() {
        this.playSound("collect0");
    }

    public void onOffSounds() {
        GameInfo.set(GameInfo.TYPE.SOUND, !(bool)GameInfo.get(GameInfo.TYPE.SOUND));
        this.checkSoundsOn();
    }

    public void onOffMusic() {
        GameInfo.set(GameInfo.TYPE.MUSIC, !(bool)GameInfo.get(GameInfo.TYPE.MUSIC));
        this.checkMusicOn();
    }

    public void setSoundState(bool state) {
        GameInfo.set(GameInfo.TYPE.SOUND, state);
        this.checkSoundsOn();
    }

    public void setMusicState(bool state) {
        GameInfo.set(GameInfo.TYPE.MUSIC, state);
        this.checkMusicOn();
    }

    public void checkSoundsOn() {
        foreach (AudioSource item in sounds.Values) {
            // When sound is off, effects are also silenced by volume 0, on top of the early return
            // in playSound.
            item.volume = ((bool)GameInfo.get(GameInfo.TYPE.SOUND) == true ? 1 : 0);
        }
    }

    public void checkMusicOn() {
        this.music.mute = !((bool)GameInfo.get(GameInfo.TYPE.MUSIC));
    }

}
