/*
 * Sets up in-app purchasing for one non-consumable product in Start and keeps the controller and
 * extensions that the store hands back in OnInitialized. A completed purchase or restore reaches
 * ProcessPurchase, which turns it into save1.fullversion. Buying and restoring do nothing until
 * OnInitialized has run. general must sit on the same object, because Start looks it up there.
 */
using UnityEngine;
using UnityEngine.Purchasing;

//アプリ内課金 (完全版)
public class iap_controler : MonoBehaviour, IStoreListener
{
	const string PRODUCT_FULLVERSION = "fullversion";

	general general1;
	IStoreController store_controller;
	IExtensionProvider store_extensions;

	//==========================================================
	void Start()
	{
		general1 = GetComponent<general>();

		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(PRODUCT_FULLVERSION, ProductType.NonConsumable);
		// Results come back through this object's IStoreListener methods.
		UnityPurchasing.Initialize(this, builder);
	}
	//==========================================================
	//購入
	public void BuyNonConsumable()
	{
		//ストアの準備ができていない場合
		if (store_controller == null)	return;

		store_controller.InitiatePurchase(PRODUCT_FULLVERSION);
	}
	//復元
	public void RestorePurchases()
	{
		if (store_extensions == null)	return;

		// The restore goes through the Apple extension, and the callback ignores its outcome;
		// restored items arrive through ProcessPurchase.
		store_extensions.GetExtension<IAppleExtensions>().RestoreTransactions(result => { });
	}
	//==========================================================
	//ストアの準備完了
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		store_controller = controller;
		store_extensions = extensions;

		//価格
		general1.pdata.iap_price1 = controller.products.WithID(PRODUCT_FULLVERSION).metadata.localizedPriceString;
	}
	//購入または復元の完了
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		// Only one product is registered, so any processed purchase counts as the full version.
		// Complete tells the store that nothing is pending.
		general1.save1.fullversion = true;
		general1.pdata.title_menu_renew = true;
		return PurchaseProcessingResult.Complete;
	}
	//購入の失敗 (何も変えない)
	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
	}
}
