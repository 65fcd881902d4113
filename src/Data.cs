/*
 * Holds the game's shared state in static fields: the save record, the sprite tables, the item
 * types and text lines read from resources, and the current UI and item. The save record is loaded
 * under the "save" key on first use, or made fresh when that load gives null. Changes to sd stay
 * in memory until save writes them back. The Add methods raise a stat but cap it at its maximum.
 */
using UnityEngine;
using System;

[Serializable]
public class SaveData
{
	/// <summary>
	/// One byte per item ID from 0 to 999; item_Rank runs parallel to it.
	/// </summary>
	public byte[] item = new byte[1000];
	public byte[] item_Rank = new byte[1000];
	public int[,] equip = new int[3, 1];
	public int[] etc = new int[28];
	public bool[] flag = new bool[10000];
	public int hp = 100;
	public int hp_max = 100;
	public int mp = 50;
	public int mp_max = 50;
	public int sp = 0;
	public int sp_max = 100;
	public int coin = 0;
	public int gem = 0;
}

public static class Data
{
	public class CsvItem
	{
		public int TYPE;
	}

	const string SAVE_KEY = "save";

	public static SaveData sd = FileController.Load<SaveData>(SAVE_KEY) ?? new SaveData();

	/// <summary>
	/// Entry i is the resource named by the prefix plus i, such as item_sprites_16.
	/// </summary>
	public static Sprite[] item_sprites = LoadSprites("item_sprites_", 144);
	public static Sprite[] item_equip = LoadSprites("item_equip_", 1000);

	//各レベルに必要な数 (lv 0-5)
	public static byte[] EQ_EXP = { 1, 3, 5, 10, 20, 40 };
	//ランクごとのランクアップ可能な数
	public static byte[] EQ_EXP2 = { 4, 9, 19, 39, 79, 255 };

	public static CsvItem[] csv_item = LoadItems();
	public static string[] txt = Resources.Load<TextAsset>("txt").text.Split('\n');

	public static ItemController now_item;
	public static UIController ui;
	public static bool is_iAP_OK = false;

	static Sprite[] LoadSprites(string path, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for(int i = 0; i < count; i++)
			sprites[i] = Resources.Load<Sprite>(path + i);
		return sprites;
	}

	static CsvItem[] LoadItems()
	{
		CsvItem[] items = new CsvItem[1000];
		for(int i = 0; i < items.Length; i++)
			items[i] = new CsvItem();

		string[] lines = Resources.Load<TextAsset>("item").text.Split('\n');
		// Row 0 is a header. A row "5,2" sets items[5].TYPE to 2, and rows with fewer than two
		// columns, such as a trailing empty line, are skipped.
		for(int i = 1; i < lines.Length; i++)
		{
			string[] cols = lines[i].Split(',');
			if(cols.Length >= 2)
				items[int.Parse(cols[0])].TYPE = int.Parse(cols[1]);
		}
		return items;
	}

	public static void save()
	{
		FileController.Save(SAVE_KEY, sd);
	}

	public static void SetFlag(int n)
	{
		sd.flag[n] = true;
	}

	public static void AddHp(int n)
	{
		// Only the top is capped: hp 80 of 100 plus 50 gives 100.
		sd.hp = Math.Min(sd.hp + n, sd.hp_max);
	}

	public static void AddMp(int n)
	{
		sd.mp = Math.Min(sd.mp + n, sd.mp_max);
	}

	public static void AddSp(int n)
	{
		sd.sp = Math.Min(sd.sp + n, sd.sp_max);
	}
}
