/*
 * Holds the shop buttons and the coin, gem and HP widgets, registers itself as Data.ui in Awake,
 * and redraws each widget from Data.sd when its setter is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
	public Button[] kakin;
	public Text coin;
	public Text gem;
	public Image hp_bar;

	void Awake()
	{
		Data.ui = this;
	}

	public void KakinBOnOFF(int n, bool on)
	{
		kakin[n].interactable = on;
	}

	//購入済みの商品はオフのまま
	public void KakinButtonOnOFF(bool on)
	{
		for(int n = 0; n < kakin.Length; n++)
			KakinBOnOFF(n, on && (n > 2 || Data.sd.etc[24 + n] != 1));
	}

	public void SetCoin()
	{
		coin.text = Data.sd.coin.ToString();
	}

	public void SetGem()
	{
		gem.text = Data.sd.gem.ToString();
	}

	public void SetHpBar()
	{
		hp_bar.fillAmount = (float)Data.sd.hp / Data.sd.hp_max;
	}
}
