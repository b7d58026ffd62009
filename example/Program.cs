// The start. Unity is not here, so this program does the engine's part for one scene, the bonus
// shop, on the stand-ins in stubs/: it builds the scene as the scene file would hold it, runs
// frames and taps "CompraBonus" through the stand-in's Input, Physics.Raycast and frame loop.
using System;
using UnityEngine;

static class Program
{
    static void Main()
    {
        GameObject compraBonus = null;
        Engine.Scene(() =>
        {
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();

            var script = new GameObject("Script");
            script.AddComponent<AcquistaBonus>().costo4x = 100;
            script.AddComponent<AudioSource>();

            var bonus4x = new GameObject("Bonus4x");
            compraBonus = new GameObject("CompraBonus");
            compraBonus.transform.parent = bonus4x.transform;
            compraBonus.transform.position = new Vector3(1, -2, 0);
            compraBonus.AddComponent<BoxCollider>();
            compraBonus.AddComponent<EsciAlTocco>().singoloNegozio2 = true;
        });

        PlayerPrefs.SetInt("Crediti", 150);
        Engine.Frames(5);
        Tap(compraBonus, "with 150 credits, the power-up costs 100");
        Tap(compraBonus, "with too few credits");
    }

    static void Tap(GameObject button, string what)
    {
        int credits = PlayerPrefs.GetInt("Crediti"), count = PlayerPrefs.GetInt("Bonus4x");
        Engine.Tap(button.transform.position.x, button.transform.position.y);
        Engine.Frames(5);
        int creditsAfter = PlayerPrefs.GetInt("Crediti"), countAfter = PlayerPrefs.GetInt("Bonus4x");
        Console.WriteLine("Tap on CompraBonus " + what + ":");
        Console.WriteLine("  credits " + credits + " -> " + creditsAfter + ", Bonus4x " + count + " -> " + countAfter);
        if (credits == creditsAfter && count == countAfter) Console.WriteLine("  nothing changed");
    }
}
