// Stand-in for the GameServices plug-in (leaderboards and sign-in) with its generated LeaderboardNames:
// LogIn signs in, SubmitScore keeps the best score, the leaderboards print the kept scores.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeaderboardNames
{
	leaderboardHighestLevel = 0
}

public class GameServices
{
	public static GameServices Instance { get; } = new GameServices();

	bool logueado;
	readonly Dictionary<LeaderboardNames, long> puntuaciones = new Dictionary<LeaderboardNames, long>();

	public void LogIn(Action<bool> completado)
	{
		logueado = true;
		completado(true);
	}

	public bool IsLoggedIn() => logueado;

	public void SubmitScore(long puntuacion, LeaderboardNames tabla, Action<bool, string> completado)
	{
		if (!puntuaciones.TryGetValue(tabla, out long mejor) || puntuacion > mejor) puntuaciones[tabla] = puntuacion;
		completado(true, "");
	}

	public void ShowLeaderboadsUI()
	{
		foreach (var p in puntuaciones) ShowSpecificLeaderboard(p.Key);
	}

	public void ShowSpecificLeaderboard(LeaderboardNames tabla) =>
		Debug.Log("Clasificación " + tabla + ": " + (puntuaciones.TryGetValue(tabla, out long p) ? p.ToString() : "-"));
}
