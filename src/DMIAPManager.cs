/*
 * Wraps the VoxelBusters billing plugin for a single no-ads product. Start subscribes to the
 * plugin's product-list, purchase and restore events and then requests the configured products.
 * BuyNoADs and RestorePurchases start store operations whose results come back through those
 * handlers. The purchase and restore handlers hide DMUIScreenBlockBtn, show an alert on failure or
 * an empty result, and pass other transactions to CheckPurchasedItem, which calls
 * DMDataManager.SuccessIAPNOADS only for the no-ads product in the expected state.
 */
using UnityEngine;

public class DMIAPManager : MonoBehaviour {

	/// <summary>
	/// Used for store lookups and compared with each transaction's ProductIdentifier.
	/// </summary>
	private const string ProductID_NoADs = "snakeonaplane.noads";

	protected static DMIAPManager 	instance		= null;
	public static DMIAPManager Instance				{ get { return instance; } }
	
	// Singleton
	void Awake() {
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
	}
	
	void OnApplicationQuit () {
		instance = null;
	}


	void Start () {
		// The handlers are subscribed before the request, so its response is not missed.
		VoxelBusters.NativePlugins.Billing.DidFinishRequestForBillingProductsEvent += OnDidFinishProductsRequest;
		VoxelBusters.NativePlugins.Billing.DidFinishProductPurchaseEvent += OnDidFinishTransaction;
		VoxelBusters.NativePlugins.Billing.DidFinishRestoringPurchasesEvent += OnDidFinishRestoringPurchases;

		NPBinding.Billing.RequestForBillingProducts (VoxelBusters.NativePlugins.NPSettings.Billing.Products);
	}

	/// <summary>
	/// Returns null when the plugin has no store product for this ID.
	/// </summary>
	public string GetLocalizedPriceNoADs () {
		VoxelBusters.NativePlugins.BillingProduct product = NPBinding.Billing.GetStoreProduct (ProductID_NoADs);
		if ( product != null ) return product.LocalizedPrice;
		return null;
	}
	
	public void BuyNoADs () {
		VoxelBusters.NativePlugins.BillingProduct product = NPBinding.Billing.GetStoreProduct (ProductID_NoADs);
		
		// An already-owned product shows an alert instead of being bought again; the dialog
		// callback does nothing.
		if ( NPBinding.Billing.IsProductPurchased (product) ) {
			NPBinding.UI.ShowAlertDialogWithSingleButton("This product is already purchased.", product.Name, "OK",
			                                             delegate(string _buttonPressed) {
			});
			
			return;
		}

		NPBinding.Billing.BuyProduct (product);
	}

	public void RestorePurchases () {
		NPBinding.Billing.RestorePurchases ();
	}

	/// <summary>
	/// The product-list response is ignored; prices are read when needed through
	/// GetLocalizedPriceNoADs.
	/// </summary>
	private void OnDidFinishProductsRequest (VoxelBusters.NativePlugins.BillingProduct[] _regProductsList, string _error){
	}

	
	private void OnDidFinishTransaction (VoxelBusters.NativePlugins.BillingTransaction transaction) {
		DMUIScreenBlockBtn.Instance.Hide ();

		// A null transaction is treated as a setup or network failure.
		if ( transaction == null ) {
			NPBinding.UI.ShowAlertDialogWithSingleButton("Failed to initialize the purchase.", "You cannot use the purchase on the app\ndue to problems either in networks or setting.", "OK",
			                                             delegate(string _buttonPressed) {
			});
			return;
		}

		// A FAILED verification or any state other than PURCHASED counts as failure, so only
		// purchased transactions with another verification state reach CheckPurchasedItem.
		if (transaction.VerificationState == VoxelBusters.NativePlugins.eBillingTransactionVerificationState.FAILED ||
		    transaction.TransactionState != VoxelBusters.NativePlugins.eBillingTransactionState.PURCHASED) {
			NPBinding.UI.ShowAlertDialogWithSingleButton("Purchase Failed", "You can try again later", "OK",
			                                             delegate(string _buttonPressed) {});
			return;
		}

		CheckPurchasedItem (transaction, VoxelBusters.NativePlugins.eBillingTransactionState.PURCHASED);
	}
	
	private void OnDidFinishRestoringPurchases (VoxelBusters.NativePlugins.BillingTransaction[] _transactions, string _error) {
		Debug.Log (string.Format("Received restore purchases response. Error = {0}.", _error));

		
		DMUIScreenBlockBtn.Instance.Hide ();

		// Null and empty arrays are both reported as nothing to restore; the error string is only
		// logged above.
		if (_transactions == null ||
		    _transactions.Length == 0)
		{
			string alertTitle = "Received restore purchases response.";
			string alertMessage = "You have not purchased any in app purchase products.";
			
			NPBinding.UI.ShowAlertDialogWithSingleButton(alertTitle, alertMessage, "OK", 
			                                             delegate(string _buttonPressed) {});
			
			return;
		}
		
		Debug.Log(string.Format("Count of transaction information received = {0}.", _transactions.Length));

		// Each restored transaction is checked on its own, so each matching entry repeats
		// SuccessIAPNOADS.
		foreach (VoxelBusters.NativePlugins.BillingTransaction _transaction in _transactions) {
			CheckPurchasedItem (_transaction, VoxelBusters.NativePlugins.eBillingTransactionState.RESTORED);
		}
	}
	
	/// <summary>
	/// successState lets one check serve both flows: PURCHASED for new purchases and RESTORED for
	/// restores.
	/// </summary>
	private void CheckPurchasedItem (VoxelBusters.NativePlugins.BillingTransaction transaction, VoxelBusters.NativePlugins.eBillingTransactionState successState) {
		if ( transaction.ProductIdentifier == ProductID_NoADs &&
		    transaction.TransactionState == successState ) {
			DMDataManager.Instance.SuccessIAPNOADS ();
		}
	}
}
