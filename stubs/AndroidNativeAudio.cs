// Stand-in for the AndroidNativeAudio plug-in (sound through the device): load gives ids, play prints the file.
using System.Collections.Generic;
using UnityEngine;

public static class AndroidNativeAudio
{
	static readonly List<string> ficheros = new List<string>();

	public static void makePool(int streams)
	{
	}

	public static int load(string fichero)
	{
		ficheros.Add(fichero);
		return ficheros.Count - 1;
	}

	public static int play(int fileID, float volumen)
	{
		Debug.Log("Sonido: " + ficheros[fileID]);
		return fileID;
	}

	public static void unload(int fileID) => Debug.Log("Sonido liberado: " + ficheros[fileID]);

	public static void releasePool() => Debug.Log("Sonidos liberados");
}
