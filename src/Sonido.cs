/*
 * Wraps one sound in the native Android audio pool. Init loads the file and derives its lookup
 * name, Play plays it at volume 1, and liberar unloads it.
 */
using UnityEngine;
using System;

public class Sonido
{
    public string Nombre;

    public AudioSource UnityAudio;

    public string Fichero;

    int FileID;
    int SoundID;

    public void liberar()
    {
        // We unload a sound.
        AndroidNativeAudio.unload(FileID);
    }

    public void Init(string source, GameObject parent)
    {
        this.Nombre = getNombreFichero(source);
        FileID = AndroidNativeAudio.load(source);
    }

    string getNombreFichero(string s)
    {
        // Extensions are removed anywhere in the string and the last path segment is kept, so
        // "a/b/click.wav" gives "click".
        string s2 = s.Replace(".ogg", string.Empty).Replace(".wav", string.Empty).Replace(".mp3", string.Empty);
        return s2.Split('/')[s2.Split('/').Length - 1];
    }

    public void Play()
    {
        // We play a sound
        SoundID = AndroidNativeAudio.play(FileID, 1f);
    }
}
