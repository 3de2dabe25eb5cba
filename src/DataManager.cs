/*
 * Declares the in-memory shapes for shop items, level layouts and saved player progress. The
 * constructor calls LoadData. LoadData, SaveData and the parsing helpers have empty bodies, so
 * building a DataManager reads no files, and GetSystemText returns string.Empty for every key. The
 * serializable progress classes nest as PlayerProgress, then packs, then levels, then coin
 * positions.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;

public class DataManager
{
	/// <summary>
	/// Keeps three separate lists of ShopItem, one each for hints, heats and timeback, all created
	/// empty by the constructor.
	/// </summary>
	public class ShopData
	{
		public List<ShopItem> hints;
		public List<ShopItem> heats;
		public List<ShopItem> timeback;
		
		public ShopData()
		{
			hints = new List<ShopItem>();
			heats = new List<ShopItem>();
			timeback = new List<ShopItem>();
		}
	}
	
	public class ShopItem
	{
		public int type;
		public float price;
		public int count;
		
		public ShopItem (int _type, float _price, int _count)
		{
			type = _type;
			price = _price;
			count = _count;
		}
	}
	
	public class LevelData
	{
		public List<Pack> packs;
	}
	
	public class Pack
	{
		public List<Level> levels;
	}
	
	public class Level
	{
		public List<Obstacle> obstacles;
		public int moves;
		public Vector2 playerPosition;
		public Vector2 targetPosition;
		public int tutorialId;
		public string tutorTextId;
	}
	
	public class Obstacle
	{
		public Vector2 point;
		public int size;
		/// <summary>
		/// None is the first member, so an Obstacle whose direction is never set reads as None.
		/// </summary>
		public enum ObstacleDirection {None, Horizontal, Vertical};
		public ObstacleDirection direction;
		public int[] additional;
	}
	
	//------[Runtime Player Data]
	
	[System.Serializable]
	public class PlayerData
	{
	}
	
	/// <summary>
	/// Marked Serializable so the progress tree can be passed whole to the save routines, with each
	/// pack holding its own level list.
	/// </summary>
	[System.Serializable]
	public class PlayerProgress
	{			
		public List<PlayerProgressPack> progressPacks;		
		public bool basicScenaryComplete;
	}
	
	[System.Serializable]
	public class PlayerProgressPack
	{
		public List<PlayerProgressLevel> progressLevels;
		public bool locked;
		public bool passed;
	}
	
	[System.Serializable]
	public class PlayerProgressLevel
	{
		/// <summary>
		/// Coin positions are stored as separate floats, PositionX and PositionY, rather than as a
		/// Vector2.
		/// </summary>
		public List<CoinSave> VisibleCoinSaves;
		public List<CoinSave> HiddenCoinSaves;
		public int stars;
		public bool locked;
	}
	
	[System.Serializable]
	public class CoinSave
	{
		public float PositionX;
		public float PositionY;
	}

	
	
	public DataManager()
	{
		LoadData();
	}

	#region loadData
	public void LoadData()
	{
	}
	
	private void upgradeVersion()
	{
	}
	
	private void openLockedLevels()
	{
	}
	#endregion
	
	#region saveData
	public void SaveData()
	{
	}
	#endregion


	private void initCoinSaves()
	{
	}

	#region parsing
	private void parsingLevels(XmlNodeList packNodes)
	{			
	}
	
	private void parsingSystemText(XmlNode xNode)
	{
	}
	
	/// <summary>
	/// The key is ignored, and callers get an empty string whatever they pass.
	/// </summary>
	public string GetSystemText(string _key)
	{
		return string.Empty;
	}
	
	private void parsingShopItems(XmlNode itemList)
	{
	}
	#endregion
	
	private void createNewPlayerData()
	{
	}
}
