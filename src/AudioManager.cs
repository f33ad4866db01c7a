/*
 * Loads every entry of soundFiles into a Sonido on a 16-stream native Android audio pool at Start,
 * then starts one random music track. Play finds a sound by the name Sonido derives from its path.
 * Calls made before Start finishes are retried after 0.2 seconds. The saved config sets sonidoON
 * and musicaON, which gate effects and music, and OnApplicationQuit unloads the sounds and the
 * pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Plays sounds and musics.</summary>
public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Set only at the end of Start, after every sound has been loaded; Play defers until then.
    /// </summary>
    bool init = false;

    public bool sonidoON = true;

    /// <summary>Determines whether the music is enabled or not.</summary>
    public bool musicaON = true;

    AudioSource UnityAudioAbrir;
    AudioSource UnityAudioCerrar;
    
    public AudioSource[] musicas;

    int FileIDAbrir;
    int SoundIDAbrir;

    int FileIDCerrar;
    int SoundIDCerrar;

    public string escena = string.Empty;

    private string keyInit = string.Empty;

    /// <summary>Sound filenames.</summary>
    public string[] soundFiles = new string[1];

    private List<KeyValuePair<string, Sonido>> sonidos = new List<KeyValuePair<string, Sonido>>();

    /// <summary>
    /// Index into musicas of the last track started; it stays -1 until PlayMusica picks one, so
    /// PararMusica skips stopping.
    /// </summary>
    private int idMusicaPlaying = -1;

    void Start()
    {
        sonidoON = ConfigManager.CargarConfig().Sonido;
        musicaON = ConfigManager.CargarConfig().Musica;

        // We create a pool of 16 concurrent streams.
        AndroidNativeAudio.makePool(16);

        // Load all sounds.
        foreach (string sound in soundFiles)
        {
            InitSonido(sound);
        }

        init = true;

        // We play the music.
        PlayMusica();
    }

    public void setMusica(bool b)
    {
        musicaON = b;
        if (b)
        {
            PlayMusica();
        }
        else
        {
            PararMusica();
        }
    }

    public void PlayMusica()
    {
        if (musicaON && musicas.Length > 0)
        {
            // With int bounds, Random.Range excludes the maximum, so three tracks give an index of
            // 0, 1 or 2.
            idMusicaPlaying = UnityEngine.Random.Range(0, musicas.Length );
            musicas[idMusicaPlaying].Play();
        }
    }

    public void PararMusica()
    {
        if(musicas != null && musicas.Length > 0 && idMusicaPlaying >= 0)
        { 
            musicas[idMusicaPlaying].Stop();
        }
    }

    void InitSonido(string fichero)
    {
        Sonido s = new Sonido();
        s.Init(fichero, this.gameObject);

        // Keyed by the derived name, so "sfx/boton.ogg" is found as "boton".
        sonidos.Add(new KeyValuePair<string, Sonido>(s.Nombre, s));
    }

    Sonido getSonido(string key)
    {
        // A linear search where the first matching entry wins if two files share a name; it
        // returns null when none matches.
        foreach (var s in sonidos)
        {
            if (key.Equals(s.Key))
            {
                return s.Value;
            }
        }

        return null;
    }

    void OnApplicationQuit()
    {
        foreach (var s in sonidos)
        {
            s.Value.liberar();
        }
        AndroidNativeAudio.releasePool();
    }

    public void PlayBoton()
    {
        Play("boton");
    }
    
    public void PlayCerrarPopup()
    {
        Play("cerrar_popup");
    }

    void PlayInit()
    {
        Play(keyInit);
    }

    public void Play(string key)
    {
        if (!init)
        {
            // Only the latest key is kept, so early calls overwrite each other. PlayInit re-enters
            // Play, which defers again if init is still false.
            keyInit = key;
            Invoke("PlayInit",0.2f);
            return;
        }

        if (sonidoON)
        {
            getSonido(key).Play();
        }
        
    }
}
