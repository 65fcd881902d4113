// Plays the engine's part and no more: builds the scene's objects, sets their [SerializeField] fields, calls Awake, Start
// and Update, then makes the player's clicks that the arguments name, one more Update after each, and prints the screen.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Hold the scene's three components; each Load replaces them, and the tests reach the scene
	/// through them.
	/// </summary>
	public static UIController ui;
	public static iApOnButton shop;
	public static ItemController slot;

	/// <summary>
	/// Every label starts as "-", so one the game never writes still prints as "-" rather than
	/// blank.
	/// </summary>
	static Text NewText(string name)
	{
		Text text = new GameObject(name).AddComponent<Text>();
		text.text = "-";
		return text;
	}

	/// <summary>
	/// Finds iApOnButton's private instance fields marked [SerializeField]; Load gives each of them
	/// a fresh label and Print prints each one.
	/// </summary>
	static FieldInfo[] ShopFields()
	{
		return typeof(iApOnButton).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(field => field.IsDefined(typeof(SerializeField))).ToArray();
	}

	public static Text ShopText(string name)
	{
		object value = typeof(iApOnButton).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(shop);
		// A serialized field holds either a Text or a GameObject carrying one, and both lead back
		// to the Text.
		return value as Text ?? (value as GameObject).GetComponent<Text>();
	}

	public static Image SlotImage(string child)
	{
		// "base" is the slot's own Image; "gauge" and "icon" are found by name among the child
		// objects Load parents under it.
		return child == "base" ? slot.GetComponent<Image>() : slot.transform.Find(child).GetComponent<Image>();
	}

	public static void Send(string message)
	{
		// The ui comes first, so UIController's Awake sets Data.ui before the shop and slot
		// receive the same message.
		foreach(Component component in new Component[] { ui, shop, slot })
			component.gameObject.SendMessage(message);
	}

	public static void Load()
	{
		ui = new GameObject("ui").AddComponent<UIController>();
		ui.kakin = new Button[4];
		for(int n = 0; n < ui.kakin.Length; n++)
			ui.kakin[n] = new GameObject("kakin" + n).AddComponent<Button>();
		ui.coin = NewText("coin");
		ui.gem = NewText("gem");
		ui.hp_bar = new GameObject("hp_bar").AddComponent<Image>();

		shop = new GameObject("shop").AddComponent<iApOnButton>();
		foreach(FieldInfo field in ShopFields())
		{
			Text text = NewText(field.Name);
			// A GameObject-typed field gets the label's object instead of the label itself, and
			// ShopText unwraps it again.
			field.SetValue(shop, field.FieldType == typeof(Text) ? text : text.gameObject);
		}

		slot = new GameObject("slot").AddComponent<ItemController>();
		slot.gameObject.AddComponent<Button>();
		slot.gameObject.AddComponent<Image>();
		new GameObject("gauge").AddComponent<Image>().transform.SetParent(slot.transform);
		new GameObject("icon").AddComponent<Image>().transform.SetParent(slot.transform);

		// Every Awake runs before any Start, then two frames of Update follow, in the engine's
		// order.
		Send("Awake");
		Send("Start");
		Send("Update");
		Send("Update");
	}

	static void Print(string click)
	{
		Console.WriteLine("== " + click);
		foreach(FieldInfo field in ShopFields())
		{
			Text text = ShopText(field.Name);
			// A label whose object is switched off prints as "(hidden)" instead of its stale text.
			Console.WriteLine(field.Name + ": " + (text.gameObject.activeSelf ? text.text : "(hidden)"));
		}
		Console.WriteLine("shop buttons on: " + string.Join(" ", ui.kakin.Select(button => button.interactable)));
		Console.WriteLine("slot base: " + SlotImage("base").sprite?.name + ", icon: " + SlotImage("icon").sprite?.name + ", gauge: " + SlotImage("gauge").sprite?.name);
		Console.WriteLine("slot icon colour: " + SlotImage("icon").color + ", gauge fill: " + SlotImage("gauge").fillAmount + ", button on: " + slot.GetComponent<Button>().interactable);
	}

	public static void Main(string[] args)
	{
		Load();
		Print("start");
		foreach(string click in args)
		{
			// Each argument is one click: "restore" restores purchases, a whole number is an item
			// ID for the slot, and any other word is a shop button name; for example, "kakin03_b1
			// 5" presses that button and then shows item 5.
			if(click == "restore")
				shop.Restore();
			else if(int.TryParse(click, out int itemID))
				slot.SetItem(itemID);
			else
				shop.OnButton(click);
			Send("Update");
			Print(click);
		}
	}
}
