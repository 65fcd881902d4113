using Pujia;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new game and a new scene, built by the example as the engine would.
public class Tests
{
	public Tests()
	{
		Data.sd = new SaveData();
		Data.is_iAP_OK = false;
		// A fresh bridge has pay false and an empty bought set, so purchases from earlier tests
		// are not restored.
		Pujia8PayAndroidBridge.Instance = new Pujia8PayAndroidBridge();
		Program.Load();
	}

	/// <summary>
	/// Reads the four shop buttons' interactable flags, in kakin order.
	/// </summary>
	static bool[] Buttons()
	{
		return System.Array.ConvertAll(Program.ui.kakin, button => button.interactable);
	}

	[Fact]
	public void SaveAndLoad()
	{
		// The values are set directly on sd, saved under the same "save" key Data uses, and read
		// back as a new object; a key never written loads as null.
		Data.sd.item[5] = 7;
		Data.sd.etc[24] = 1;
		Data.save();
		SaveData loaded = FileController.Load<SaveData>("save");
		Assert.Equal(7, loaded.item[5]);
		Assert.Equal(1, loaded.etc[24]);
		Assert.Null(FileController.Load<SaveData>("never saved"));
	}

	[Fact]
	public void SetItemShowsEquipment()
	{
		// item[5] is 0 after the reset, so this is the unowned case.
		Program.slot.SetItem(5);
		Assert.Equal(Color.black, Program.SlotImage("icon").color);
		Assert.False(Program.slot.GetComponent<UnityEngine.UI.Button>().interactable);
		Assert.Same(Data.item_equip[5], Program.SlotImage("icon").sprite);

		Data.sd.item[5] = 6;
		Data.sd.item_Rank[5] = 1;
		Program.slot.SetItem(5);
		Assert.Equal(Color.white, Program.SlotImage("icon").color);
		Assert.Same(Data.item_sprites[44], Program.SlotImage("gauge").sprite);
		Assert.Equal(0.7f, Program.SlotImage("gauge").fillAmount, 4);
		Assert.Same(Data.item_sprites[0], Program.SlotImage("base").sprite);

		// With a second argument of 1, the same owned item leaves the button off and the gauge
		// hidden.
		Program.slot.SetItem(5, 1);
		Assert.False(Program.slot.GetComponent<UnityEngine.UI.Button>().interactable);
		Assert.False(Program.SlotImage("gauge").enabled);
	}

	[Fact]
	public void SetItemShowsGearRankUpAndEquipped()
	{
		Data.sd.item[5] = 1;
		Program.slot.SetItem(5);
		Assert.Same(Data.item_sprites[19], Program.SlotImage("gauge").sprite);
		Assert.Equal(1f, Program.SlotImage("gauge").fillAmount);

		Data.sd.item[5] = 4;
		Program.slot.SetItem(5);
		Assert.Same(Data.item_sprites[16], Program.SlotImage("base").sprite);
		Assert.Equal(1f, Program.SlotImage("gauge").fillAmount);

		// Putting item 5 into equip[1, 0] marks it equipped, which changes the base sprite and
		// makes the slot Data.now_item.
		Data.sd.equip[1, 0] = 5;
		Program.slot.SetItem(5);
		Assert.Same(Data.item_sprites[20], Program.SlotImage("base").sprite);
		Assert.Same(Program.slot, Data.now_item);
	}

	[Fact]
	public void SetItemShowsCassettesAndSpecialItems()
	{
		// Item 432 gets a base and gauge different from item 5's; 527 and 1120 take their icons
		// from item_sprites, and 600 leaves the button on.
		Data.sd.item[432] = 3;
		Data.sd.item_Rank[432] = 2;
		Program.slot.SetItem(432);
		Assert.Same(Data.item_sprites[23], Program.SlotImage("base").sprite);
		Assert.Same(Data.item_sprites[17], Program.SlotImage("gauge").sprite);
		Assert.Equal(0.6f, Program.SlotImage("gauge").fillAmount, 4);

		Data.sd.item[432] = 23;
		Program.slot.SetItem(432);
		Assert.Same(Data.item_sprites[22], Program.SlotImage("base").sprite);
		Assert.Same(Data.item_sprites[8], Program.SlotImage("gauge").sprite);

		Program.slot.SetItem(527);
		Assert.Same(Data.item_sprites[143], Program.SlotImage("icon").sprite);

		Program.slot.SetItem(1120);
		Assert.Same(Data.item_sprites[120], Program.SlotImage("icon").sprite);
		Assert.Same(Data.item_sprites[81], Program.SlotImage("base").sprite);

		Program.slot.SetItem(600);
		Assert.True(Program.slot.GetComponent<UnityEngine.UI.Button>().interactable);
	}

	[Fact]
	public void ButtonActiveAndBaseSprite()
	{
		Program.slot.SetItem(5);
		Program.slot.Button_Active(true);
		Assert.True(Program.slot.GetComponent<UnityEngine.UI.Button>().interactable);
		Assert.Equal(Color.white, Program.SlotImage("icon").color);
		Program.slot.Button_Active(false);
		Assert.Equal(Color.gray, Program.SlotImage("icon").color);
		Program.slot.SetBaseSprite(16);
		Assert.Same(Data.item_sprites[16], Program.SlotImage("base").sprite);
	}

	[Fact]
	public void GaugeAnimations()
	{
		Data.sd.item[5] = 6;
		Program.slot.SetItem(5);
		Program.slot.SetGage(15);
		Assert.Equal(0.8f, Program.SlotImage("gauge").fillAmount, 4);
		Program.slot.SetGage2();
		Assert.Equal(1f, Program.SlotImage("gauge").fillAmount);
		Program.slot.SetGage3();
		Assert.Equal(new Vector3(0, 0, 0), Program.slot.transform.position);
		Program.slot.UpdateBase();
		Assert.Same(Data.item_sprites[2], Program.SlotImage("gauge").sprite);
	}

	[Fact]
	public void OpenShopAndShowPrices()
	{
		Assert.Equal(Data.txt[179], Program.ShopText("kakin01_b1").text);
		Assert.Equal("6元", Program.ShopText("kakin04_prise").text);
		Assert.Equal("18元", Program.ShopText("kakin03_prise").text);
		Assert.True(Data.is_iAP_OK);
		Assert.Equal(new[] { true, true, true, true }, Buttons());

		// etc[26] is etc[24 + 2], so after the reload product 3 shows its bought texts, its price
		// is hidden and button 2 stays off.
		Data.sd.etc[26] = 1;
		Program.Load();
		Assert.Equal(Data.txt[181] + Data.txt[185], Program.ShopText("kakin03_b1").text);
		Assert.Equal(Data.txt[186], Program.ShopText("kakin03_b2").text);
		Assert.False(Program.ShopText("kakin03_prise").gameObject.activeSelf);
		Assert.Equal(new[] { true, true, false, true }, Buttons());
	}

	[Fact]
	public void BuyUnpaidGrantsNothing()
	{
		// With pay false the purchase answers CANCEL and the restore table marks nothing bought,
		// so nothing is granted and every button ends on.
		Program.shop.OnButton("kakin01_b1");
		Program.shop.Restore();
		Assert.Equal(0, Data.sd.etc[24]);
		Assert.Equal(new[] { true, true, true, true }, Buttons());
	}

	[Fact]
	public void BuyPaidGrantsAndRestores()
	{
		// With pay set, the purchase succeeds and the bridge remembers kakin03_b1. After sd is
		// replaced by a blank record, Restore grants etc[26] again but not etc[24], which was
		// never bought.
		Pujia8PayAndroidBridge.Instance.pay = true;
		Program.shop.OnButton("kakin03_b1");
		Assert.Equal(1, Data.sd.etc[26]);
		Assert.True(Data.sd.flag[8412]);
		Assert.False(Program.ShopText("kakin03_prise").gameObject.activeSelf);
		Assert.Equal(new[] { true, true, false, true }, Buttons());
		// Reading the saved copy shows that the purchase was written to storage, not only to sd.
		Assert.Equal(1, FileController.Load<SaveData>("save").etc[26]);

		Data.sd = new SaveData();
		Program.shop.Restore();
		Assert.Equal(1, Data.sd.etc[26]);
		Assert.Equal(0, Data.sd.etc[24]);
	}

	[Fact]
	public void SupportFillsAndCountsUpTo120()
	{
		// Two paid presses take etc[27] from 118 to 123. Coin is set to 30 so the redrawn label
		// can be told apart from the "-" it starts with.
		Pujia8PayAndroidBridge.Instance.pay = true;
		Data.sd.hp = 1;
		Data.sd.coin = 30;
		Data.sd.etc[27] = 118;
		Program.shop.OnButton("kakin05_b1");
		Program.shop.OnButton("kakin05_b1");
		Assert.Equal(123, Data.sd.etc[27]);
		Assert.Equal("heal", Sound.se.clip.name);
		Assert.Equal(Data.sd.hp_max, Data.sd.hp);
		Assert.Equal(Data.sd.sp_max, Data.sd.sp);
		Assert.Equal(1f, Program.ui.hp_bar.fillAmount);
		Assert.Equal("30", Program.ui.coin.text);
	}

	[Fact]
	public void CancelTurnsButtonsBackOn()
	{
		// All four buttons are switched off first, so the check shows OffSpeedHeal turning each
		// back on; nothing is bought here, so none stays off.
		Program.ui.KakinButtonOnOFF(false);
		Assert.Equal(new[] { false, false, false, false }, Buttons());
		Program.shop.OffSpeedHeal();
		Assert.Equal(new[] { true, true, true, true }, Buttons());
	}
}
