/*
 * Loads the scene at build index 1 when Play is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Boton : MonoBehaviour
{
    Canvas canvas;

    public void Play()
    {
        SceneManager.LoadScene(1);
    }
}
