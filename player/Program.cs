using System;
using UnityEngine;

// The Unity player's part: loads Splash, which loads EscenaJuego, then plays the commands read from
// standard input until it ends or the game quits.
Escenas.Registrar();
Motor.CargarEscena("Splash");
string linea;
while (!Motor.detenido && (linea = Console.ReadLine()) != null)
{
	Jugador.Ejecutar(linea);
}
