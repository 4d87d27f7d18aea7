// Arranca el juego y hace la parte del motor: carga las escenas, lee un fotograma por línea
// (teclas pulsadas y botones), llama a Start y Update, y escribe una línea por fotograma.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Motor
{
    public const float paso = 0.1f;
    static readonly string[] botones = { "Play", "PauseGame", "menuOpciones", "volverMenu", "Salir" };
    static readonly HashSet<GameObject> iniciados = new HashSet<GameObject>();

    /// <summary>La escena de la lucha, cuando está cargada.</summary>
    public static Escena escena;
    public static bool terminado;

    static Motor()
    {
        Application.quitting += () => terminado = true;
    }

    static void Main()
    {
        Iniciar();
        string linea;
        while (!terminado && (linea = Console.ReadLine()) != null)
        {
            Console.WriteLine(Fotograma(linea));
        }
    }

    /// <summary>Carga la escena 0, el menú con su botón Play.</summary>
    public static void Iniciar()
    {
        SceneManager.LoadScene(0);
        Time.time = 0;
        Time.timeScale = 1;
        Input.SetHeldKeys(new KeyCode[0]);
        iniciados.Clear();
        escena = null;
        terminado = false;
        new GameObject("Menú").AddComponent<Boton>();
    }

    public static string Fotograma(string linea)
    {
        Time.time += paso * Time.timeScale;
        string[] palabras = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Input.SetHeldKeys(palabras.Where(p => Enum.IsDefined(typeof(KeyCode), p)).Select(p => Enum.Parse<KeyCode>(p)));
        foreach (string boton in palabras.Intersect(botones))
        {
            foreach (GameObject objeto in Objetos())
            {
                objeto.SendMessage(boton);
            }
        }
        if (SceneManager.GetActiveScene().buildIndex == 1 && escena == null)
        {
            escena = new Escena();
        }

        GameObject[] objetos = Objetos();
        foreach (GameObject objeto in objetos.Where(iniciados.Add))
        {
            objeto.SendMessage("Start");
        }
        foreach (GameObject objeto in objetos)
        {
            objeto.SendMessage("Update");
        }
        escena?.Paso();
        return escena?.Describir() ?? $"t={Time.time:0.0} menú: Play";
    }

    public static GameObject[] Objetos() => SceneManager.GetActiveScene().GetRootGameObjects();
}
