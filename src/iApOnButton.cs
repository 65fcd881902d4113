/*
 * Runs the purchase panel through Pujia8PayAndroidBridge. Start requests a price table, fills the
 * labels from Data.txt and marks the three one-time purchases already flagged in
 * Data.sd.etc[24..26]. Update copies prices from the static maplist into the labels every frame.
 * It also turns the purchase buttons on the first time the kakin04 price label stops starting with
 * '-'. OnButton disables the buttons and starts a purchase; on success it routes the product id to
 * an On method, which flags, relabels, saves and re-enables. Restore replays the first three
 * purchases from the store's restore table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Pujia;
using UnityEngine.UI;

public class iApOnButton : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared by all instances. It stays null until the price callback fills it,
	/// and Update skips price labels until then.
	/// </summary>
	public static List<Pujia8MapData.PairData> maplist = null;

	[SerializeField] private Text kakin01_b1;
	[SerializeField] private Text kakin01_b2;
	[SerializeField] private Text kakin02_b1;
	[SerializeField] private Text kakin02_b2;
	[SerializeField] private Text kakin03_b1;
	[SerializeField] private Text kakin03_b2;
	[SerializeField] private Text kakin04_b1;
	[SerializeField] private Text kakin04_b2;
	[SerializeField] private Text kakin05_b1;
	[SerializeField] private Text kakin05_b2;

	[SerializeField] private GameObject kakin01_prise;
	[SerializeField] private GameObject kakin02_prise;
	[SerializeField] private GameObject kakin03_prise;
	[SerializeField] private Text kakin04_prise;

	private void Start()
	{
		Pujia8PayAndroidBridge.Instance.GetPriceTable (null, (Pujia8MapData obj) => {
			maplist = obj.maplist;
		});

		kakin01_b1.text = Data.txt[179];
		kakin02_b1.text = Data.txt[180];
		kakin03_b1.text = Data.txt[181];
		kakin04_b1.text = Data.txt[187];
		kakin01_b2.text = Data.txt[182];
		kakin02_b2.text = Data.txt[183];
		kakin03_b2.text = Data.txt[184];
		kakin04_b2.text = Data.txt[188];
		kakin05_b1.text = Data.txt[189];
		kakin05_b2.text = Data.txt[190];

		if(Data.sd.etc[24] == 1)
		{
			kakin01_b1.text += Data.txt[185];
			kakin01_prise.SetActive(false);

			Data.ui.KakinBOnOFF(0, false);
		}else
			Data.ui.KakinBOnOFF(0, true);
		
		
		if(Data.sd.etc[25] == 1)
		{
			kakin02_b1.text += Data.txt[185];
			kakin02_prise.SetActive(false);
			
			Data.ui.KakinBOnOFF(1, false);
		}else
			Data.ui.KakinBOnOFF(1, true);

		if(Data.sd.etc[26] == 1)
		{
			// Once this purchase is owned, the second label switches to txt[186].
			kakin03_b2.text = Data.txt[186];
			kakin03_b1.text += Data.txt[185];
			kakin03_prise.SetActive(false);
			
			Data.ui.KakinBOnOFF(2, false);
		}else
			Data.ui.KakinBOnOFF(2, true);
	}
	
	private void Update()
	{
		if(Data.is_iAP_OK == false)
			if(kakin04_prise.text[0] != '-')
			{
				Data.is_iAP_OK = true;
				Data.ui.KakinButtonOnOFF(true);
			}

		if(maplist != null)
		{
			foreach (Pujia8MapData.PairData pair in maplist)
			{
				switch(pair.key)
				{
				case "kakin01_b1":
					kakin01_prise.GetComponent<Text>().text = pair.value + "元";
					break;
					
				case "kakin02_b1":
					kakin02_prise.GetComponent<Text>().text = pair.value + "元";
					break;
					
				case "kakin03_b1":
					kakin03_prise.GetComponent<Text>().text = pair.value + "元";
					break;
				
				// Product kakin05_b1 is priced on the kakin04_prise label, the same label the
				// readiness check reads.
				case "kakin05_b1":
					kakin04_prise.text = pair.value + "元";
					break;
				}
			}
		}
	}

	public void OnDisableAds()
	{
		Data.sd.etc[24] = 1;
		kakin01_b1.text = Data.txt[179] + Data.txt[185];
		kakin01_prise.SetActive(false);
		
		Data.save();
		Data.ui.KakinButtonOnOFF(true);
	}

	public void OnSpeedHeal()
	{
		Data.sd.etc[25] = 1;
		kakin02_b1.text = Data.txt[180] + Data.txt[185];
		kakin02_prise.SetActive(false);
		
		Data.save();
		Data.ui.KakinButtonOnOFF(true);
	}

	public void OnSpeedMode()
	{
		Data.sd.etc[26] = 1;
		kakin03_b2.text = Data.txt[186];
		kakin03_b1.text = Data.txt[181] + Data.txt[185];
		kakin03_prise.SetActive(false);
		
		Data.SetFlag(8412);
		
		Data.save();
		Data.ui.KakinButtonOnOFF(true);
	}

	public void OnSupport()
	{
		// The check comes before the add, so 115 becomes 120 and 120 stays, but 118 becomes 123.
		if(Data.sd.etc[27] < 120)
			Data.sd.etc[27] += 5;

	    Sound.PlaySe("heal");

		// This purchase sets no ownership flag, so it can be bought repeatedly and is not part of
		// Restore.
		Data.AddHp(9999);
		Data.AddMp(9999);
		Data.AddSp(99999);
		Data.ui.SetCoin();
		Data.ui.SetHpBar();
		Data.ui.SetGem();
		Data.save();
		Data.ui.KakinButtonOnOFF(true);
	}

	public void OffDisableAds()
	{
		Data.ui.KakinButtonOnOFF(true);
	}
	
	public void OffSpeedHeal()
	{
		Data.ui.KakinButtonOnOFF(true);
	}
	
	public void OffSpeedMode()
	{
		Data.ui.KakinButtonOnOFF(true);
	}

	public void Restore()
	{
		Pujia8PayAndroidBridge.Instance.GetRestoreTable (null, (Pujia8MapData obj) => {
			foreach (Pujia8MapData.PairData pair in obj.maplist)
			{
				switch(pair.key)
				{
				case "kakin01_b1":
					// Only a value of "true", in any letter case, re-applies the purchase. Each
					// match saves again through the On method.
					if(pair.value.Equals("true", StringComparison.OrdinalIgnoreCase))
						OnDisableAds();
					break;

				case "kakin02_b1":
					if(pair.value.Equals("true", StringComparison.OrdinalIgnoreCase))
						OnSpeedHeal();
					break;

				case "kakin03_b1":
					if(pair.value.Equals("true", StringComparison.OrdinalIgnoreCase))
						OnSpeedMode();
					break;
				}
			}
		});
	}

	public void OnButton(string id)
	{
		// Buttons stay off until the callback. The failure branch or the matching On method turns
		// them back on.
		Data.ui.KakinButtonOnOFF(false);

		Pujia8PayAndroidBridge.Instance.DoPurchase(new Pujia8Product(id), (Pujia8PayModelOutput obj) => {
			if(obj.success.Equals("SUCCESS", StringComparison.OrdinalIgnoreCase))
			{
				switch(obj.produceid)
				{
				case "kakin01_b1":
					OnDisableAds();
					break;

				case "kakin02_b1":
					OnSpeedHeal();
					break;

				case "kakin03_b1":
					OnSpeedMode();
					break;

				case "kakin05_b1":
					OnSupport();
					break;
				}
			}
			else
			{
				Data.ui.KakinButtonOnOFF(true);
				
			}
		});
	}
}
