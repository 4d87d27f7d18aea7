/*
 * Keeps the camera centred between the two targets in x and backs it off in z to twice their gap,
 * never closer than distanciaMinima.
 */
using UnityEngine;

public class ControlCamara : MonoBehaviour
{
    public Transform TargetIzquierdo;
    public Transform TargetDerecho;

    public float distanciaMinima;

    // Update is called once per frame
    void Update()
    {
        float minDistz = Mathf.Abs(TargetIzquierdo.position.x - TargetDerecho.position.x) * 2;
        float posx = (TargetIzquierdo.position.x + TargetDerecho.position.x) / 2;

        transform.position = new Vector3(posx, transform.position.y, minDistz > distanciaMinima ? -minDistz : -distanciaMinima);

    }
}
