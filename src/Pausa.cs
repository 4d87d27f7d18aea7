/*
 * Toggles a pause canvas with Escape, freezing time through Time.timeScale 0 and restoring 1 on
 * resume. PauseGame resumes from a button, Salir quits the application, and menuOpciones and
 * volverMenu show and hide a separate options canvas.
 */
using UnityEngine;

public class Pausa : MonoBehaviour
{
    Canvas canvas;
    bool activo;

    public Canvas opciones;

    // Start is called before the first frame update
    void Start()
    {
        canvas = GetComponent<Canvas>();
        // Hidden at start so the game begins unpaused.
        canvas.enabled = false;

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            activo = !activo;
            canvas.enabled = activo;
            if (activo)
            {
                Time.timeScale = 0;
            }
            else if (!activo)
            {
                Time.timeScale = 1;
            }

        }

    }
    public void PauseGame()
    {
        activo = false;
        canvas.enabled = false;
        Time.timeScale = 1;
    }
    public void Salir()
    {
        Application.Quit();

    }

    public void menuOpciones()
    {
        opciones.enabled = true;
    }

    public void volverMenu()
    {
        opciones.enabled = false;
    }

}
