using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opened when a purchase falls short: the item and the amount missing, then the ways to get more,
/// one button slot each (slots beyond the offers are hidden): the exchanges that buy the item with
/// another currency, the store's products that give it, and the rewarded ad when the player's ad
/// settings have one available that gives it. Getting the item closes the dialog and retries the
/// purchase that fell short; closing it calls the fail action instead.
/// </summary>
public class OutOfCurrencyDialogController : DialogController
{
	public TextLocalizer itemNameText;
	public Image itemIcon;
	public TextLocalizer missingAmountText;

	public Button[] exchangeButtons;
	public TextLocalizer[] exchangeAmountTexts;
	public TextLocalizer[] exchangeCostTexts;
	public Image[] exchangeCostIcons;

	public Button[] productButtons;
	public TextLocalizer[] productAmountTexts;
	public TextLocalizer[] productPriceTexts;

	public Button adButton;
	public TextLocalizer adAmountText;

	public Button closeButton;

	private ItemDefinition itemDefinition;
	private VoidDelegate retryDelegate;
	private VoidDelegate failDelegate;
	private List<ItemPriceDefinition> exchanges = new List<ItemPriceDefinition>();
	private List<ProductDefinition> products = new List<ProductDefinition>();
	private AdDefinition adDefinition;

	protected override void Awake()
	{
		base.Awake();
		Reset();
	}

	/// <summary>
	/// Each slot's listener passes its own index.
	/// </summary>
	public override void Reset()
	{
		base.Reset();

		for (int i = 0; i < exchangeButtons.Length; ++i)
		{
			int index = i;
			exchangeButtons[i].onClick.RemoveAllListeners();
			exchangeButtons[i].onClick.AddListener(() => OnExchangeButtonPressed(index));
		}

		for (int i = 0; i < productButtons.Length; ++i)
		{
			int index = i;
			productButtons[i].onClick.RemoveAllListeners();
			productButtons[i].onClick.AddListener(() => OnProductButtonPressed(index));
		}

		adButton.onClick.RemoveAllListeners();
		adButton.onClick.AddListener(OnAdButtonPressed);
		closeButton.onClick.RemoveAllListeners();
		closeButton.onClick.AddListener(OnCloseButtonPressed);
	}

	public void SetUpWithItemDefinitionAndDelegates(ItemDefinition itemDefinition_, ItemPriceDefinition itemPriceDefinition, VoidDelegate retryDelegate_, VoidDelegate failDelegate_)
	{
		itemDefinition = itemDefinition_;
		retryDelegate = retryDelegate_;
		failDelegate = failDelegate_;

		itemNameText.text = itemDefinition.displayName;
		itemIcon.sprite = Utility.LoadSprite(itemDefinition.iconName);
		missingAmountText.text = (itemPriceDefinition.CostCountForItemDefinition(itemDefinition) - itemDefinition.Count).ToString();

		SetUpExchanges();
		SetUpProducts();
		SetUpAd();
	}

	private void SetUpExchanges()
	{
		exchanges = MetaData.Instance.ItemPriceDefinitionExchanges.ValueForKey(itemDefinition, new List<ItemPriceDefinition>());

		for (int i = 0; i < exchangeButtons.Length; ++i)
		{
			exchangeButtons[i].gameObject.SetActive(i < exchanges.Count);

			if (i < exchanges.Count)
			{
				exchangeAmountTexts[i].text = exchanges[i].PurchaseCountForItemDefinition(itemDefinition).ToString();
				Utility.SetUpCosts(exchanges[i], new TextLocalizer[] { exchangeCostTexts[i] }, new Image[] { exchangeCostIcons[i] });
			}
		}
	}

	/// <summary>
	/// ProductsForItem is null while the store's catalogue is not loaded; then no product shows.
	/// </summary>
	private void SetUpProducts()
	{
		Dictionary<ItemDefinition, List<ProductDefinition>> productsForItem = MetaData.Instance.ProductsForItem;
		products = productsForItem == null ? new List<ProductDefinition>() : productsForItem.ValueForKey(itemDefinition, new List<ProductDefinition>());

		for (int i = 0; i < productButtons.Length; ++i)
		{
			productButtons[i].gameObject.SetActive(i < products.Count);

			if (i < products.Count)
			{
				productAmountTexts[i].text = products[i].Purchase.ValueForKey(itemDefinition.name, 0).ToString();
				productPriceTexts[i].text = string.Format("${0}", products[i].prices.ValueForKey("USD"));
			}
		}
	}

	private void SetUpAd()
	{
		AdSettings adSettings = User.Instance.adSettings;
		adDefinition = null;

		if (adSettings != null && adSettings.available)
		{
			AdDefinition available = MetaData.Instance.adDefinitions.ValueForKey(adSettings.adId);

			if (available != null && available.purchase != null && available.purchase.ContainsKey(itemDefinition.name))
			{
				adDefinition = available;
				adAmountText.text = available.purchase[itemDefinition.name].ToString();
			}
		}

		adButton.gameObject.SetActive(adDefinition != null);
	}

	/// <summary>
	/// The exchange may itself fall short (of premium currency); its own press is then the retry.
	/// </summary>
	public void OnExchangeButtonPressed(int index)
	{
		User.Instance.MakePurchase(exchanges[index], "Out Of Currency Exchange", true, () => OnExchangeButtonPressed(index), null, ItemObtained, false);
	}

	/// <summary>
	/// An unpaid purchase changes nothing and leaves the dialog open.
	/// </summary>
	public void OnProductButtonPressed(int index)
	{
		Singleton<Biller>.Instance.Purchase(products[index], ItemObtained);
	}

	/// <summary>
	/// The ad's rewards show in the items-obtained dialog; the retry follows once that closes.
	/// </summary>
	public void OnAdButtonPressed()
	{
		User.Instance.WatchAd(adDefinition, "Out Of Currency Ad", true, ItemObtained);
	}

	private void ItemObtained()
	{
		VoidDelegate retry = retryDelegate;
		Dismiss();

		if (retry != null)
		{
			retry();
		}
	}

	public void OnCloseButtonPressed()
	{
		VoidDelegate fail = failDelegate;
		Dismiss();

		if (fail != null)
		{
			fail();
		}
	}

	public override void HandleBackButton()
	{
		OnCloseButtonPressed();
	}
}
