using UnityEngine;

public class SplashInit : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Invoke looks the method up by name, so renaming CambiarEscena stops the scene change.
        Invoke("CambiarEscena", 0.5f);
    }

    public void CambiarEscena()
    {
        // Needs an active object named CargarEscena in the scene.
        GameObject.Find("CargarEscena").GetComponent<CargarEscena>().Cargar("EscenaJuego");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
