using System.Globalization;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide scene, as Unity's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a new launch: no objects, no saved keys, every stand-in new.</summary>
public abstract class Scena
{
    protected Scena()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
    }

    /// <summary>Ends the scene as a load does: what is not kept is gone.</summary>
    protected static void Carica(string livello)
    {
        Application.LoadLevel(livello);
        Engine.Frame();
    }

    protected static Camera Telecamera()
    {
        var g = new GameObject("Main Camera") { tag = "MainCamera" };
        return g.AddComponent<Camera>();
    }

    /// <summary>An object a tap can hit, at (x, y).</summary>
    protected static GameObject Bottone(string nome, float x, float y = 0, GameObject genitore = null)
    {
        var g = new GameObject(nome);
        g.transform.position = new Vector3(x, y, 0);
        g.AddComponent<BoxCollider>();
        if (genitore != null) g.transform.parent = genitore.transform;
        return g;
    }

    protected static T Con<T>(GameObject g) where T : Component, new() { return g.AddComponent<T>(); }

    protected static void Tocca(GameObject g) { Engine.Tap(g.transform.position.x, g.transform.position.y); }

    /// <summary>Out of the buttons' way: at x = 0, heading for x = 1, and back to x = -1 on Scambia.</summary>
    protected static LerpIniziale Animato()
    {
        var lerp = new GameObject("Animato").AddComponent<LerpIniziale>();
        lerp.transform.position = new Vector3(0, 50, 0);
        lerp.posIniziale = new Vector3(-1, 50, 0);
        lerp.posFinale = new Vector3(1, 50, 0);
        return lerp;
    }

    /// <summary>Taps the button, then checks the scene loads only once the wait is over.</summary>
    protected static void CaricaDopo(GameObject bottone, float attesa, string scena)
    {
        Tocca(bottone);
        Assert.NotEqual(scena, Application.loadedLevelName);
        Engine.Frames((int)(attesa / 0.02f) + 2);
        Assert.Equal(scena, Application.loadedLevelName);
    }
}
