using UnityEngine;

public class BaseScript : MonoBehaviour
{
    public JuegoManager juego;


    public float velocidad = 100;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // The base turns only while the game is not paused.
        if (!juego.pausa)
        {
            // Rotation is velocidad degrees per second around Z, scaled by frame time.
            transform.Rotate(0, 0, velocidad * Time.deltaTime);
        }

    }
}
