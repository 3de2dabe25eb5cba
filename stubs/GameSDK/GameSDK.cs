// Stands in for the social SDK (GameSDK): its module manager and the sharing module.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace GameSDK
{
	public enum SocialType
	{
		FB,
		TWITTER
	}

	/// <summary>
	/// Gives one module of each type, made on first request.
	/// </summary>
	public static class SDKModulesManager
	{
		static Dictionary<Type, object> s_Modules = new Dictionary<Type, object>();

		public static T GetSDKModule<T>() where T : class, new()
		{
			object module;
			if (!s_Modules.TryGetValue(typeof(T), out module))
				s_Modules[typeof(T)] = module = new T();
			return (T)module;
		}
	}

	/// <summary>
	/// The network side of sharing: tells the outcome of each post through its events.
	/// </summary>
	public class LowLevelSocial
	{
		public event Action<SocialType> SharingSuccessfullEvent;
		public event Action<SocialType> SharingFailedEvent;

		/// <summary>
		/// There is no social network here: the post is written under
		/// persistentDataPath/SocialPosts (the text in a .txt file, the image, if any, in a .jpg
		/// of the same name) and reported successful, or failed when it cannot be written.
		/// </summary>
		public void Post(SocialType type, string message, string url, byte[] image)
		{
			bool written;
			try
			{
				string folder = Path.Combine(Application.persistentDataPath, "SocialPosts");
				Directory.CreateDirectory(folder);
				string file = Path.Combine(folder, type + "-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fffffff"));
				File.WriteAllText(file + ".txt", message + "\n" + url + "\n");
				if (image != null)
					File.WriteAllBytes(file + ".jpg", image);
				written = true;
			}
			catch (Exception e)
			{
				Debug.Log("Sharing post not written: " + e.Message);
				written = false;
			}
			Action<SocialType> handler = written ? SharingSuccessfullEvent : SharingFailedEvent;
			if (handler != null)
				handler(type);
		}
	}

	public class SocialModule
	{
		public LowLevelSocial CurentLowLevelSocial = new LowLevelSocial();

		public void SharePost(SocialType type, string message, string url, byte[] image)
		{
			CurentLowLevelSocial.Post(type, message, url, image);
		}
	}
}
