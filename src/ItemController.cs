/*
 * Drives one item button made of a base image, an "icon" child and a "gauge" child. SetItem looks
 * these components up on its first call, then picks sprites, colours and gauge fill from Data.sd
 * by item number and a display type (0 and 2 in battle, 1 inactive). Item numbers 432 and up are
 * handled as cassettes, with base sprites chosen from the stored value. Lower numbers get a rank
 * sprite from the cumulative thresholds in Data.EQ_EXP. The SetGage methods animate the object
 * with iTween and feed fill values back through UpdateBar.
 */
using UnityEngine;

public class ItemController : MonoBehaviour {

	private UnityEngine.UI.Button b_base;

	private UnityEngine.UI.Image i_base;
	private UnityEngine.UI.Image i_icon;
	private UnityEngine.UI.Image i_gage;

	public int item_no;

	void Awake () {
	}
	
	void Update () {
	
	}

	/// <summary>
	/// The component fields are only assigned inside SetItem, so it must have run first. When the
	/// button is disabled, only the icon turns gray; the gauge stays white in both branches.
	/// </summary>
	public void Button_Active(bool active)
	{
		b_base.interactable = active;

		if(active)
		{
			i_icon.color = Color.white;
			i_gage.color = Color.white;
		}else{
			i_icon.color = Color.gray;
			i_gage.color = Color.white;
		}
	}

	public void SetBaseSprite(int no)
	{
		i_base.sprite = Data.item_sprites[no];
	}

	/// <summary>
	/// An itemID of -1 keeps the current item_no. An ID above 1000 takes its icon from
	/// item_sprites[itemID - 1000] and resets item_no to 0, so 1005 shows sprite 5 with the data of
	/// item 0.
	/// </summary>
	public void SetItem(int itemID, int type = 0)
	{
		if(i_base == null)
		{
			b_base = GetComponent<UnityEngine.UI.Button>();
			i_base = GetComponent<UnityEngine.UI.Image>();
			i_gage = transform.Find("gauge").GetComponent<UnityEngine.UI.Image>();
			i_icon = transform.Find("icon").GetComponent<UnityEngine.UI.Image>();

			item_no = 0;
		}

		i_gage.color = Color.white;
		i_base.color = Color.white;

		if(itemID != -1)
			item_no = itemID;

		if(itemID > 1000)
		{
			i_icon.sprite = Data.item_sprites[itemID - 1000];
			item_no = 0;
		}else{
			i_icon.sprite = Data.item_equip[item_no];
		}

		i_base.sprite = Data.item_sprites[0];

		byte nowVal = Data.sd.item[item_no];



		//歯車以外はランク表示する
		if(type == 0 || type == 2) //戦闘中
		{
			int lv = 0;

			i_gage.enabled = true;

			if(item_no <= 431)
			{
				byte c = 0;
				// EQ_EXP holds per-level amounts summed into c, a byte that wraps past 255. With
				// illustrative amounts 2 and 3, a value of 4 is not below 2 at lv 0 but is below 5
				// at lv 1, so the loop stops with lv 1.
				for(lv = 0; lv <= 5; lv ++)
				{
					c += Data.EQ_EXP[lv];
					if(nowVal < c)
					{
						if(lv == Data.sd.item_Rank[item_no])
						{
							i_gage.sprite = Data.item_sprites[41 + Data.sd.item_Rank[item_no] * 2];

						}else{
							i_gage.sprite = Data.item_sprites[42 + Data.sd.item_Rank[item_no] * 2];

						}
						break;
					}else if(nowVal == c){
						if(lv == Data.sd.item_Rank[item_no])
						{
							i_gage.sprite = Data.item_sprites[42 + Data.sd.item_Rank[item_no] * 2];

						}else{
							i_gage.sprite = Data.item_sprites[43 + Data.sd.item_Rank[item_no] * 2];

						}
						lv ++;
						break;
					}
					
				}
			}else{
				// Above 431 the stored value itself is used as the level.
				lv = nowVal;
				i_gage.sprite = Data.item_sprites[1];
			}
			//戦闘中
			//未所持の装備武器は黒く
			//type 0 戦闘中BagButton 2戦闘中カセットのItemButton
			if(lv == 0 && Data.sd.item[item_no] != 1)
			{
				if(b_base != null)
				{
					b_base.interactable = false;
				}
				
				i_icon.color = Color.black;
				
				i_base.color = new Color(0.6f, 0.6f, 0.6f);
				
				i_gage.enabled = false;

				i_icon.gameObject.SetActive(true);
				i_gage.gameObject.SetActive(false);
			}else{
				if(b_base != null)
				{
					b_base.interactable = true;
				}
				
				i_icon.color = Color.white;
				
				i_base.color = Color.white;
				
				i_gage.enabled = true;

				i_icon.gameObject.SetActive(true);
				i_gage.gameObject.SetActive(true);
			}

			//ボスラッシュの時は常にアクティブにしちゃう
			if(Data.csv_item[item_no].TYPE == 100)
			{
				// Items whose CSV TYPE is 100 are forced interactable. Unlike the lines above,
				// this does not check b_base for null.
				b_base.interactable = true;
			}

		}

		if(type == 1)
		{
			//非アクティブに
			if(b_base != null)
			{
				b_base.interactable = false;
			}

			i_base.sprite = Data.item_sprites[0];

			i_icon.color = Color.white;

			i_gage.enabled = false;
		}

		// Sets the default fill from the level band; the cassette branch below overrides it.
		i_gage.fillAmount = GetGageFloat(nowVal);

		//カセットの時
		if(item_no >= 432)
		{
			if(nowVal == 0)
			{
				i_gage.fillAmount = 0;
			}else{
				i_gage.fillAmount = 1;
			}
			// The cassette gauge ends at half fill whatever nowVal is. Outside type 1, it is then
			// raised by the rune rank.
			i_gage.fillAmount = 0.5f;

			//BRATAFEN ICONが隠れないように
			if(type != 1)
			{
				// Both a single digit n and a tens digit n select base sprite 20 + n. For example,
				// 3 and 34 both give sprite 23.
				if(nowVal == 1 || nowVal / 10 == 1)
					i_base.sprite = Data.item_sprites[21];
				if(nowVal == 2 || nowVal / 10 == 2)
					i_base.sprite = Data.item_sprites[22];
				if(nowVal == 3 || nowVal / 10 == 3)
					i_base.sprite = Data.item_sprites[23];
				if(nowVal == 4 || nowVal / 10 == 4)
					i_base.sprite = Data.item_sprites[24];
				if(nowVal == 5 || nowVal / 10 == 5)
					i_base.sprite = Data.item_sprites[25];
				if(nowVal == 6 || nowVal / 10 == 6)
					i_base.sprite = Data.item_sprites[26];
				if(nowVal == 7 || nowVal / 10 == 7)
					i_base.sprite = Data.item_sprites[27];
				if(nowVal == 8 || nowVal / 10 == 8)
					i_base.sprite = Data.item_sprites[28];
				if(nowVal == 9 || nowVal / 10 == 9)
					i_base.sprite = Data.item_sprites[29];

				//n 10倍はHP回復
				if(nowVal >= 10)
				{
					// For values of 10 and up, 34 gives sprite 6 + 33 % 10 = 9, and 30 gives 6 + 9
					// = 15.
					i_gage.sprite = Data.item_sprites[6 + (nowVal - 1) % 10];
				}else{
					i_gage.enabled = false;
				}

				//ルーン
				float r = Data.sd.item_Rank[item_no];
				// Rank r adds r / 20 to the half fill, so rank 4 gives 0.7 and rank 10 fills the
				// gauge.
				i_gage.fillAmount = 0.5f + r/ 10.0f * 0.5f;
				//1Ｐ以上入れている時
				if(nowVal < 10 && r != 0)
				{
					i_gage.sprite = Data.item_sprites[17];
					i_gage.enabled = true;
				}
			}
			//アイコン関連を一番下へ
			i_gage.transform.SetSiblingIndex(1);
		}else{

			//歯車ランクアップ可能か
			
			bool up = false;

			// Rank-up is possible once the stored value reaches EQ_EXP2 at the current rank.
			if(Data.sd.item[item_no] >= Data.EQ_EXP2[Data.sd.item_Rank[item_no]])
				up = true;

			//歯車のときは
			if(Data.sd.item[item_no] == 1)
			{
				i_gage.sprite = Data.item_sprites[19];
				i_gage.fillAmount = 1;
				i_gage.transform.SetSiblingIndex(1);
			}else{
				//装備済みの背景
				if(type == 0)
				{
					// Matching any of the three equip slots gives the equipped background and
					// records this button in Data.now_item.
					if(item_no == Data.sd.equip[0,0] || item_no == Data.sd.equip[1,0] || item_no == Data.sd.equip[2,0])
					{
						i_base.sprite = Data.item_sprites[20];
						Data.now_item = this;
					}else{
						i_gage.transform.SetSiblingIndex(0);
					}
				}else{
					i_gage.transform.SetSiblingIndex(0);
				}
			}

			if(up) //レベルアップ可能時は
			{
				i_gage.fillAmount = 1;
				//装備していない場合
				if(type == 0 && (item_no == Data.sd.equip[0,0] || item_no == Data.sd.equip[1,0] || item_no == Data.sd.equip[2,0]))
				{

				}else{
					i_base.sprite = Data.item_sprites[16];
				}
			}
		}

		//　武器取得時は武器名を表示する
		if(itemID == 527 )
		{
			i_icon.sprite = Data.item_sprites[143];
			i_base.sprite = Data.item_sprites[0];
			i_gage.enabled = false;
		}
		
		//ネジは専用の画像
		if(itemID > 1114)
		{
			i_base.sprite = Data.item_sprites[81];
		}
	}
	
	/// <summary>
	/// The button rises 40 units over 0.4 s, the fill animates toward the target's band value from
	/// 0.4 s to 1.2 s, and the button drops back at 1.2 s. iTween calls UpdateBar by its name
	/// string, so renaming that method breaks the animation.
	/// </summary>
	public void SetGage(byte to)
	{
		//アイテムTween
		iTween.MoveAdd(gameObject, iTween.Hash("y", 40f, "time", 0.4f, "easetype", iTween.EaseType.easeInOutQuad));
		
		iTween.ValueTo(gameObject, iTween.Hash("from", i_gage.fillAmount, "to", GetGageFloat(to),
		                                       "delay", 0.4f, "time", 0.8f, "onupdate", "UpdateBar", "easetype", iTween.EaseType.easeInOutQuad));
		
		iTween.MoveAdd(gameObject, iTween.Hash("y", -40f, "time", 0.4f, "delay", 1.2f, "easetype", iTween.EaseType.easeInOutQuad));
	}

	public void SetGage2()
	{
		//アイテムTween
		iTween.MoveAdd(gameObject, iTween.Hash("y", 40f, "time", 0.4f, "easetype", iTween.EaseType.easeInOutQuad));
		
		// Same timing as SetGage, but the fill always animates to full.
		iTween.ValueTo(gameObject, iTween.Hash("from", i_gage.fillAmount, "to", 1,
		                                       "delay", 0.4f, "time", 0.8f, "onupdate", "UpdateBar", "easetype", iTween.EaseType.easeInOutQuad));
		
		iTween.MoveAdd(gameObject, iTween.Hash("y", -40f, "time", 0.4f, "delay", 1.2f, "easetype", iTween.EaseType.easeInOutQuad));
	}
	
	public void SetGage3()
	{
		iTween.PunchPosition(gameObject,iTween.Hash( "y", 50, "time", 1.0f));

	}

	public void SetGage4()
	{
	}
	
	public void UpdateBar(float value)
	{
		i_gage.fillAmount = value;
	}

	public void UpdateBase()
	{
		// Walks the first four cumulative thresholds and shows sprite item_sprites[lv] for the
		// first one the value is below. A value past all four leaves the sprite unchanged.
		byte nowVal = Data.sd.item[item_no];

		int lv = 0;
		byte c = 0;
		for(lv = 0; lv <= 3; lv ++)
		{
			c += Data.EQ_EXP[lv];
			if(nowVal < c)
			{
				i_gage.sprite = Data.item_sprites[0 + lv];
				break;
			}
		}

	}

	/// <summary>
	/// Maps a value to 0.5–1.0 inside its level band. With an illustrative first amount of 4, a
	/// value of 2 gives 2 / 4 × 0.5 + 0.5 = 0.75. Zero gives 0.5, and a value past all six bands
	/// gives 0.
	/// </summary>
	float GetGageFloat(byte num)
	{
		if(num <= 0)
		{
			return 0.5f;
		}

		byte c = 0;
		for(int lv = 0; lv <= 5; lv ++)
		{
			if(num < c + Data.EQ_EXP[lv])
			{
				return (float)(num - c) / Data.EQ_EXP[lv] * 0.5f + 0.5f;
			}
			c += Data.EQ_EXP[lv];
		}

		return 0f;
	}
	
}
