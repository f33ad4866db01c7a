using System;

/// <summary>
/// Startup message data; AdsEach and Ads control the interstitial ads, according to the field
/// comments.
/// </summary>
public class InfoInicial {

    public String Id { get; set; } //id
    public String Idioma { get; set; } //idioma del mensaje
    public String Plataforma { get; set; } //plataforma del mensaje
    public String Version { get; set; } //versio a actualizar
    public String Mensaje { get; set; } //mensaje a mostrar
    public String Accion { get; set; } //boton de aceptar, si es online suele ser la web
    public int AdsEach { get; set; } //numero de nivel a mostrar las publis interstitial
    public Boolean Ads { get; set; } //activo o no las publis interstitial
    public String Hash { get; set; } //hash
}
