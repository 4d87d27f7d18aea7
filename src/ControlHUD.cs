using UnityEngine;
using UnityEngine.UI;

public class ControlHUD : MonoBehaviour
{
    public Luchador jugador1;
    public Luchador jugador2;

    //Tag con el nombre de los jugadores
    public Text jugador1Tag;
    public Text jugador2Tag;

    //Barras de vida de los jugadores
    public Scrollbar barraIzq;
    public Scrollbar barraDer;

    //Contador del tiempo
    public Text contador;

    public ControlLucha lucha;

    void Start()
    {
        jugador1Tag.text = jugador1.nombreLuchador;
        jugador2Tag.text = jugador2.nombreLuchador;
    }

    // Update is called once per frame
    void Update()
    {
        contador.text = lucha.tiempoRonda.ToString();

        //Actualizar barras de vida
        if (barraIzq.size > jugador1.porcentajeVida)
        {
            barraIzq.size -= 0.01f;
        }

        if (barraDer.size > jugador2.porcentajeVida)
        {
            barraDer.size -= 0.01f;
        }
    }
}
