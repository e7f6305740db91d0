/*
 * Shop panel for three items priced in feathers; showScore shows the feather total, the prices and
 * each row's state. Each buy handler adds one item, subtracts its price and notifies
 * HeroFeatherChanged with the negative price, then refreshes all three rows. Each row's set method
 * disables its button first and enables it only when the item is below its cap and the feathers
 * cover the price.
 */
using UnityEngine;

public class UiShop : MonoBehaviour {

	public UiShowIconNum pGoldTotal;
	public UiShowIconNum pLifePrice;
	public UiShowIconNum pBeeXpPrice;
	public UiShowIconNum pXpPrice;

	public UiShowIconNum pLifeCount;
	public UiShowIconNum pBeeXpCount;
	public UiShowIconNum pXpCount;

	public UIButton pLifeButton;
	public UIButton pBeeXpButton;
	public UIButton pXpButton;

	public UISprite pLifeSprite;
	public UISprite pBeeXpSprite;
	public UISprite pXpSprite;

	/// <summary>
	/// The prices are in feathers: each buy handler subtracts its price, and each row compares the
	/// price with nFeatherCount.
	/// </summary>
	public int nLifePrice = 25;	
	public int nBeeXpPrice = 25;	
	public int nXpPrice = 25;
	// Use this for initialization
	void Start () {
	}

	public void showScore()
	{
		pGoldTotal.SetNum(TheWorld.GetInstance().hero.nFeatherCount);
		pLifePrice.SetNum(nLifePrice);
		pBeeXpPrice.SetNum(nBeeXpPrice);
		pXpPrice.SetNum(nXpPrice);
		setLifeCountInfo();
		setBeeXpCountInfo();
		setXpCountInfo();
	}


	public void OnLifeButton()
	{
		TheWorld.GetInstance().hero.nLifeItemCount ++;
		TheWorld.GetInstance().hero.nFeatherCount -= nLifePrice;
		// The notification carries the change as a negative amount, for example -25 at the default
		// price.
		TheWorld.GetInstance().notifyCenter.Notify((int)NotifyCenter.EventDefine.HeroFeatherChanged, -nLifePrice);
		pGoldTotal.SetNum(TheWorld.GetInstance().hero.nFeatherCount);

		// All rows are refreshed, since the lower feather total can also disable the other two
		// buttons.
		resetCountInfo();
	}

	public void OnBeeXpButton()
	{
		TheWorld.GetInstance().hero.nBeeXpCount ++;
		TheWorld.GetInstance().hero.nFeatherCount -= nBeeXpPrice;
		TheWorld.GetInstance().notifyCenter.Notify((int)NotifyCenter.EventDefine.HeroFeatherChanged, -nBeeXpPrice);
		pGoldTotal.SetNum(TheWorld.GetInstance().hero.nFeatherCount);

		resetCountInfo();
	}

	public void OnXpButton()
	{
		TheWorld.GetInstance().hero.nXpItemCount ++;
		TheWorld.GetInstance().hero.nFeatherCount -= nXpPrice;
		TheWorld.GetInstance().notifyCenter.Notify((int)NotifyCenter.EventDefine.HeroFeatherChanged, -nXpPrice);
		pGoldTotal.SetNum(TheWorld.GetInstance().hero.nFeatherCount);

		resetCountInfo();
	}
		
	void resetCountInfo()
	{
		setLifeCountInfo();
		setBeeXpCountInfo();
		setXpCountInfo();
	}

	void setLifeCountInfo()
	{
		// The button is disabled first, so it stays off unless the last branch applies.
		pLifeButton.enabled = false;
		// Life items are capped: a count above 98, that is 99 or more, shows max.
		if(TheWorld.GetInstance().hero.nLifeItemCount > 98)
		{
			pLifeSprite.spriteName = "max";
		}
		else if(TheWorld.GetInstance().hero.nFeatherCount < nLifePrice)
		{
			pLifeSprite.spriteName = "nogold";
		}
		else
		{
			pLifeButton.enabled = true;
			pLifeSprite.spriteName = "add";
		}

		pLifeCount.SetNum(TheWorld.GetInstance().hero.nLifeItemCount);
	}

	void setBeeXpCountInfo()
	{
		pBeeXpButton.enabled = false;
		// A count of 1 already shows max, so at most one of this item is ever offered for sale.
		if(TheWorld.GetInstance().hero.nBeeXpCount > 0)
		{
			pBeeXpSprite.spriteName = "max";
		}
		else if(TheWorld.GetInstance().hero.nFeatherCount < nBeeXpPrice)
		{
			pBeeXpSprite.spriteName = "nogold";
		}
		else
		{
			pBeeXpButton.enabled = true;
			pBeeXpSprite.spriteName = "add";
		}

		pBeeXpCount.SetNum(TheWorld.GetInstance().hero.nBeeXpCount);
	}

	void setXpCountInfo()
	{
		pXpButton.enabled = false;
		if(TheWorld.GetInstance().hero.nXpItemCount > 0)
		{
			pXpSprite.spriteName = "max";
		}
		else if(TheWorld.GetInstance().hero.nFeatherCount < nXpPrice)
		{
			pXpSprite.spriteName = "nogold";
		}
		else
		{
			pXpButton.enabled = true;
			pXpSprite.spriteName = "add";
		}

		pXpCount.SetNum(TheWorld.GetInstance().hero.nXpItemCount);
	}
}
