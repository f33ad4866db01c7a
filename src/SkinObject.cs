using UnityEngine;

/// <summary>
/// An object that SkinManager dresses with the image of that name from the current skin's folder.
/// </summary>
public class SkinObject
{
    public GameObject objeto;

    public string nombreImagen;
}
