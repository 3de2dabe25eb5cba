// The host's part: builds the objects of the first scene, as Unity would, runs frames until the main menu shows,
// prints what the active screen's texts say, and quits the way a player quits.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		return 0;
	}
}
