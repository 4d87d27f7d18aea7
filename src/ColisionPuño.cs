/*
 * Deals daño to any Luchador entering this trigger, but only while propietario is attacking and
 * never to propietario itself.
 */
using UnityEngine;

public class ColisionPuño : MonoBehaviour
{
    public string nombrePuño;
    public float daño;
    public Luchador propietario;

    private void OnTriggerEnter(Collider other)
    {
        Luchador luchador = other.gameObject.GetComponent<Luchador>();
        if (propietario.atacando && luchador != null && luchador != propietario)
        {
            luchador.dañar(daño);
        }
    }
}
