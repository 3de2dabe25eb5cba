// Stands in for the shooter kit's utility, gameplay flags and global events.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class vp_Utility
{
	public static bool IsActive(GameObject obj)
	{
		return obj != null && obj.activeInHierarchy;
	}

	public static UnityEngine.Object Instantiate(UnityEngine.Object original, Vector3 position, Quaternion rotation)
	{
		return UnityEngine.Object.Instantiate(original, position, rotation);
	}
}

/// <summary>
/// A single-player game: this machine is the master.
/// </summary>
public static class vp_Gameplay
{
	public static bool isMultiplayer = false;
	public static bool isMaster = true;
}

public enum vp_GlobalEventMode
{
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER
}

/// <summary>
/// Named events with three arguments: Send calls every listener registered under the name.
/// </summary>
public static class vp_GlobalEvent<T, U, V>
{
	static Dictionary<string, Action<T, U, V>> s_Listeners = new Dictionary<string, Action<T, U, V>>();

	public static void Send(string name, T arg1, U arg2, V arg3, vp_GlobalEventMode mode = vp_GlobalEventMode.DONT_REQUIRE_LISTENER)
	{
		Action<T, U, V> listeners;
		if (s_Listeners.TryGetValue(name, out listeners) && listeners != null)
			listeners(arg1, arg2, arg3);
		else if (mode == vp_GlobalEventMode.REQUIRE_LISTENER)
			throw new InvalidOperationException("vp_GlobalEvent: nobody listens to '" + name + "'");
	}
}
