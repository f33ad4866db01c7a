/*
 * Shows a message on an EasyFontTextMesh for a given number of real-time seconds, then hides and
 * clears it. Each Mostrar call starts its own coroutine, so an earlier call that ends can hide a
 * later message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MensajeFlotante : MonoBehaviour
{

    public EasyFontTextMesh text;

    public bool mostrarMensajes = true;

    IEnumerator ShowMessageCoroutine(string message, float timeToShow = 10)
    {
        if (mostrarMensajes == true)
        {
            text.gameObject.SetActive(true);
            text.Text = message;
            Debug.Log(message);
            // A realtime wait, so the message still disappears when Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(timeToShow);
            text.gameObject.SetActive(false);
            text.Text = string.Empty;
            text.RefreshMeshEditor();
        }
    }

    public void Mostrar(string texto, float tiempo)
    {
        StartCoroutine(ShowMessageCoroutine(texto, tiempo));
    }
}
