/*
 * Keeps one persistent audio object that owns an AudioSource per configured sound and plays or
 * pauses sounds by name. Awake registers the singleton and, in the same call, creates and
 * configures one AudioSource on this GameObject for each entry in sonidos, so entries must exist
 * before Awake runs. ReproducirSonido and PausarSonido act on the first entry whose name matches,
 * while PausarSonidosActivos acts on every AudioSource on the object regardless of name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class Sonido
{
    public string Nombre;
    public AudioClip ClipSonido;
    [Range(0f, 1f)]
    public float Volumen;
    [Range(0f, 1f)]
    public float pitch;
    public bool repetir;

    [HideInInspector]
    public AudioSource FuenteAudio;
}
public class AudioManager : MonoBehaviour
{

    public static AudioManager i;
    public List<Sonido> sonidos;

    void Awake()
    {
        CrearSingleton();
    }

    public void CrearSingleton()
    {
        if (i == null)
        {
            i = this;
        }
        else
        {
            // Destroy takes effect at the end of the frame, so the rest of this method still runs
            // on the duplicate.
            Destroy(gameObject);

        }

        DontDestroyOnLoad(gameObject);

        foreach (Sonido s in sonidos)
        {
            // Each sound gets its own AudioSource so sounds can overlap and loop independently;
            // the settings are copied once here, and later edits to Volumen or pitch don't reach
            // the source.
            s.FuenteAudio = gameObject.AddComponent<AudioSource>();
            s.FuenteAudio.clip = s.ClipSonido;
            s.FuenteAudio.volume = s.Volumen;
            s.FuenteAudio.pitch = s.pitch;
            s.FuenteAudio.loop = s.repetir;
        }
    }
    /// <summary>
    /// Adds an entry with volume 0.5, pitch 1 and no looping for each clip in a Resources folder
    /// named Sounds; FuenteAudio is created only in CrearSingleton, so entries added here have
    /// none.
    /// </summary>
    public void CargarAudios()
    {
        AudioClip[] clips = Resources.LoadAll<AudioClip>("Sounds");

        foreach (AudioClip clip in clips)
        {
            Sonido nuevoSonido = new Sonido();
            nuevoSonido.Nombre = clip.name;
            nuevoSonido.ClipSonido = clip;
            nuevoSonido.Volumen = 0.5f;
            nuevoSonido.pitch = 1.0f;
            nuevoSonido.repetir = false;

            // The name check keeps an existing entry and its settings when a loaded clip has the
            // same name.
            if (!sonidos.Any(s => s.Nombre == nuevoSonido.Nombre))
            {
                sonidos.Add(nuevoSonido);
            }
        }
    }

    public void ReproducirSonido(string nombre)
    {
        // The match is exact and case-sensitive; an unknown name logs a warning and returns
        // without playing.
        Sonido s = sonidos.Find(sonido => sonido.Nombre == nombre);
        if (s == null)
        {
            Debug.LogWarning($"Sonido: {nombre} no encontrado.");
            return;
        }

        s.FuenteAudio.Play();
    }

    public void PausarSonido(string nombre)
    {
        Sonido s = sonidos.Find(sonido => sonido.Nombre == nombre);
        if (s == null)
        {
            Debug.LogWarning($"Sonido: {nombre} no encontrado.");
            return;
        }

        s.FuenteAudio.Pause();
    }

    public void PausarSonidosActivos(bool pausar)
    {
        // Applies to every source on this object, including ones that aren't playing; UnPause only
        // resumes sources that were paused.
        AudioSource[] audioSources = GetComponents<AudioSource>();
        foreach (AudioSource audioSource in audioSources)
        {
            if (pausar)
                audioSource.Pause();
            else
                audioSource.UnPause();
        }
    }
}
