/*
 * Two static string lists shared by all code that reads or writes them.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainmenuHighscoreButtons : MonoBehaviour {
	public static List<string>  players = new List<string>();
	public static List<string>  points = new List<string>();
}
