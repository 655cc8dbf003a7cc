// Stand-in for VoxelBusters Native Plugins: no store, dialog or share sheet here. The store answers
// unpaid: a purchase ends FAILED, a restore returns no transactions, nothing is owned, and a product it
// was never asked about is unknown. Only a test's own call (Billing.AnswerNext) makes it answer
// otherwise. Alerts and the share sheet print what they show; an alert answers with its button.
using System;
using System.Linq;
using VoxelBusters.NativePlugins;

namespace VoxelBusters.NativePlugins {
    public enum eBillingTransactionState {
        PURCHASED,
        FAILED,
        RESTORED,
        REFUNDED
    }

    public enum eBillingTransactionVerificationState {
        NOT_CHECKED,
        SUCCESS,
        FAILED
    }

    public class BillingProduct {
        public string Name { get; set; }
        public string ProductIdentifier { get; set; }
        public string LocalizedPrice { get; set; }
    }

    public class BillingTransaction {
        public string ProductIdentifier { get; set; }
        public eBillingTransactionState TransactionState { get; set; }
        public eBillingTransactionVerificationState VerificationState { get; set; }
    }

    public class BillingSettings {
        public BillingProduct[] Products { get; set; } = new BillingProduct[0];
    }

    // The project's settings that the Unity editor holds; the scene fills them in.
    public static class NPSettings {
        public static BillingSettings Billing { get; } = new BillingSettings();
    }

    public class Billing {
        public delegate void RequestForBillingProductsCompletion(BillingProduct[] products, string error);
        public delegate void ProductPurchaseCompletion(BillingTransaction transaction);
        public delegate void RestorePurchasesCompletion(BillingTransaction[] transactions, string error);

        public static event RequestForBillingProductsCompletion DidFinishRequestForBillingProductsEvent;
        public static event ProductPurchaseCompletion DidFinishProductPurchaseEvent;
        public static event RestorePurchasesCompletion DidFinishRestoringPurchasesEvent;

        private static BillingTransaction[] testAnswer;
        private BillingProduct[] storeProducts = new BillingProduct[0];

        /// <summary>
        /// For tests only: the store's answer to the next purchase (its first transaction) or
        /// restore.
        /// </summary>
        public static void AnswerNext(params BillingTransaction[] transactions) => testAnswer = transactions;

        public void RequestForBillingProducts(BillingProduct[] products) {
            // The products asked for come straight back as the store's answer, with no store
            // lookup, so their prices stay as given; the real plugin fetches them from the store.
            storeProducts = products;
            DidFinishRequestForBillingProductsEvent?.Invoke(products, null);
        }

        public BillingProduct GetStoreProduct(string productIdentifier) => storeProducts.FirstOrDefault(p => p.ProductIdentifier == productIdentifier);

        /// <summary>
        /// Always false in this stub, whatever was bought before; the real plugin reports whether
        /// the product has been purchased.
        /// </summary>
        public bool IsProductPurchased(BillingProduct product) => false;

        // An unknown product cannot be bought: the answer is no transaction.
        public void BuyProduct(BillingProduct product) {
            BillingTransaction transaction = null;
            if (product != null) {
                transaction = TakeAnswer()?.FirstOrDefault() ?? new BillingTransaction {
                    ProductIdentifier = product.ProductIdentifier,
                    TransactionState = eBillingTransactionState.FAILED
                };
                Console.WriteLine("store: purchase of " + product.ProductIdentifier + " " + transaction.TransactionState);
            }
            DidFinishProductPurchaseEvent?.Invoke(transaction);
        }

        public void RestorePurchases() {
            BillingTransaction[] transactions = TakeAnswer() ?? new BillingTransaction[0];
            Console.WriteLine("store: " + transactions.Length + " purchases restored");
            DidFinishRestoringPurchasesEvent?.Invoke(transactions, null);
        }

        private static BillingTransaction[] TakeAnswer() {
            BillingTransaction[] answer = testAnswer;
            testAnswer = null;
            return answer;
        }

        internal static void Reset() {
            DidFinishRequestForBillingProductsEvent = null;
            DidFinishProductPurchaseEvent = null;
            DidFinishRestoringPurchasesEvent = null;
            testAnswer = null;
            NPBinding.Billing = new Billing();
        }
    }

    public class UI {
        public delegate void AlertDialogCompletion(string buttonPressed);

        internal bool popoverAtLastTouch;

        public void ShowAlertDialogWithSingleButton(string title, string message, string button, AlertDialogCompletion onCompletion) {
            Console.WriteLine("alert: " + title + " | " + message.Replace("\n", " ") + " [" + button + "]");
            // The completion runs at once with the only button, and no dialog is shown; the real
            // plugin calls it only after the user taps the button.
            onCompletion?.Invoke(button);
        }

        public void SetPopoverPointAtLastTouchPosition() => popoverAtLastTouch = true;
    }

    public class ShareSheet {
        internal bool screenShot;

        public string Text { get; set; }
        public string URL { get; set; }

        public void AttachScreenShot() => screenShot = true;
    }

    public class Sharing {
        public delegate void SharingCompletion(string result);

        public void ShowView(ShareSheet sheet, SharingCompletion onCompletion) {
            Console.WriteLine("share: " + sheet.Text + " | " + sheet.URL + (sheet.screenShot ? " | screenshot" : "")
                + (NPBinding.UI.popoverAtLastTouch ? " | popover at the last touch" : ""));
            // Answers at once and shows no sheet; the real plugin reports only after the user
            // dismisses the share view.
            onCompletion?.Invoke("closed");
        }
    }
}

public static class NPBinding {
    public static Billing Billing { get; internal set; } = new Billing();
    public static UI UI { get; } = new UI();
    public static Sharing Sharing { get; } = new Sharing();
}
