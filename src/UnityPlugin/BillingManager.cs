/*
 * Fronts in-app billing by keeping a persisted list of purchases not yet consumed and forwarding
 * store calls to a Billing component on a child object. Initialize must come first: it reloads the
 * saved list from PlayerPrefs and starts the billing component once. Until initialization
 * completes, the query, detail, purchase and consume calls skip the store and report back at once,
 * with failure for purchase and consume. PurchaseSuccess adds records and Provided removes them,
 * and each saves the whole list as JSON. Purchase shows LoadingUI, which stays up until
 * FinishPurchase hides it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UnityPlugin
{
    public partial class BillingManager : AppSingleton<BillingManager>
    {
        #region GooglePlayBilling

        #region Product
        /// <summary>
        /// Read-only store listing for one product; the price is kept as a string.
        /// </summary>
        public class Product
        {
            private string productID;
            private string title;
            private string price;
            private string currencyCode;
            
            public Product(string productID, string title, string price, string currencyCode)
            {
                this.productID = productID;
                this.title = title;
                this.price = price;
                this.currencyCode = currencyCode;
            }

            public string ProductID
            {
                get { return productID; }
            }
            
            public string Title
            {
                get { return title; }
            }
            
            public string Price
            {
                get { return price; }
            }
            
            public string CurrencyCode
            {
                get { return currencyCode; }
            }
        }
        #endregion

        #region Purchased
        /// <summary>
        /// Public fields on a serializable class let JsonUtility write and read it.
        /// </summary>
        [Serializable]
        public class Purchased
        {
            public string productID;
            public string identifier;
            public string payload;

            public Purchased(string productID, string identifier, string payload)
            {
                this.productID = productID;
                this.identifier = identifier;
                this.payload = payload;
            }
        }

        /// <summary>
        /// JsonUtility needs an object at the top level, so the array is wrapped in this class.
        /// </summary>
        private class PurchasedList
        {
            public Purchased[] purchasedInfoes;
        }

        /// <summary>
        /// 소모 처리되지 않은 구매 내역
        /// </summary>
        private List<Purchased> purchasedInfoes = new List<Purchased>();

        public int PurchasedCount
        {
            get { return purchasedInfoes.Count; }
        }

        public Purchased GetPurchased(int index)
        {
            // Out-of-range indices give null rather than throwing.
            if (index < 0 || index >= purchasedInfoes.Count)
            {
                return null;
            }
            
            return purchasedInfoes[index];
        }

        public Purchased GetPurchased(string productID)
        {
            // Returns the first record for the product, or null.
            int index = purchasedInfoes.FindIndex(purchased => purchased.productID == productID);
            if (index != -1)
            {
                return purchasedInfoes[index];
            }

            return null;
        }

        /// <summary>
        /// 구매 성공 시 호출되어 구매 내역을 추가해준다
        /// </summary>
        /// <param name="purchased"></param>
        internal void PurchaseSuccess(Purchased purchased)
        {
            // Duplicates are not checked, so the same product can be listed more than once.
            purchasedInfoes.Add(purchased);
            setPurchasedInfoesPrefs();
        }

        /// <summary>
        /// 구매 내역을 저장한다
        /// </summary>
        private void setPurchasedInfoesPrefs()
        {
            PurchasedList list = new PurchasedList();
            list.purchasedInfoes = this.purchasedInfoes.ToArray();
            string purchasedInfoesJson = JsonUtility.ToJson(list);
            // The whole list is rewritten each time under the version-specific key.
            PlayerPrefs.SetString(PurchasedInfoesPrefKey, purchasedInfoesJson);
        }

        /// <summary>
        /// 컨슘 완료 시 호출되어 구매 내역을 삭제해준다
        /// </summary>
        /// <param name="productID"></param>
        public void Provided(string productID)
        {
            // Only the first matching record is removed, and the list is saved only when one was
            // found.
            int index = purchasedInfoes.FindIndex(purchased => purchased.productID == productID);
            if (index != -1)
            {
                purchasedInfoes.RemoveAt(index);
                setPurchasedInfoesPrefs();
            }
        }
        #endregion

        #region Billing

        /// <summary>
        /// 빌링 초기화 완료인지 체크
        /// </summary>
        public bool Initialized { get { return billing != null && billing.InitState == Billing.INIT_STATE.Initialized; } }

        /// <summary>
        /// 빌링 초기화
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="key"></param>
        /// <param name="withPurchase"></param>
        public void Initialize(Action callback, string key = null, bool withPurchase = false)
        {
            // 저장된 구매 내역 얻기
            string purchasedInfoesJson = PlayerPrefs.GetString(PurchasedInfoesPrefKey, "");
            // A saved list replaces the in-memory one; with nothing saved, the current list is
            // kept.
            if (!string.IsNullOrEmpty(purchasedInfoesJson))
            {
                PurchasedList list = JsonUtility.FromJson<PurchasedList>(purchasedInfoesJson);
                purchasedInfoes = new List<Purchased>(list.purchasedInfoes);
            }

            // 빌링 없으면 오브젝트 생성
            if (billing == null)
            {
                // Created only once, as a child of this object.
                GameObject go = new GameObject();
                go.transform.SetParent(transform);
                billing = go.AddComponent<StoreBilling>();
            }

            // 빌링 초기화
            if (billing != null && billing.InitState == Billing.INIT_STATE.None)
            {
                // Only a billing object still in None is started. Calls made while it is
                // initializing or after it has finished do not start it again, and their callback
                // is not passed on.
                billing.Init(callback, key, withPurchase);
            }
        }

        /// <summary>
        /// 초기화된 경우 소모 처리되지 않은 구매 내역을 조회한다
        /// </summary>
        /// <param name="callback"></param>
        public void QueryPurchases(Action callback)
        {
            // Without completed initialization the callback runs immediately, so callers continue
            // on the same path either way.
            if (Initialized)
            {
                billing.QueryPurchases(callback);
            }
            else
            {
                if (callback != null)
                {
                    callback();
                }
            }
        }

        /// <summary>
        /// 상품 상세 정보 가져오기
        /// </summary>
        /// <param name="productsIDs"></param>
        /// <param name="callback"></param>
        public void RequestProductsDetail(List<string> productsIDs, Action callback)
        {
            if (Initialized)
            {
                billing.RequestProductsDetail(productsIDs, callback);
            }
            else
            {
                if (callback != null)
                {
                    callback();
                }
            }
        }

        /// <summary>
        /// 구매 가능한 상품 수
        /// </summary>
        public int ProductsCount
        {
            get
            {
                // Zero before the billing object exists.
                return billing == null ? 0 : billing.ProductsCount;
            }
        }

        /// <summary>
        /// 빌링의 구매 수
        /// </summary>
        public int PurchaseCount
        {
            get
            {
                return billing == null ? 0 : billing.PurchaseCount;
            }
        }

        /// <summary>
        /// 상품 상세 정보 가져오기
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Product GetProduct(int index)
        {
            if (!Initialized)
            {
                // Null until initialized.
                return null;
            }
            
            return billing.GetProduct(index);
        }

        /// <summary>
        /// 구매하기
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="callback"></param>
        public void Purchase(string productID, Action<bool, string> callback)
        {
            if (Initialized)
            {
                if (LoadingUI != null)
                {
                    // The loading UI stays visible until FinishPurchase is called.
                    LoadingUI.SetActive(true);
                }
                billing.Purchase(productID, callback);
            }
            else
            {
                if (callback != null)
                {
                    // Reports failure with no result when billing is not ready.
                    callback(false, null);
                }
            }
        }

        /// <summary>
        /// 소모 처리
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="callback"></param>
        public void Consume(string productID, Action<bool, string> callback)
        {
            if (Initialized)
            {
                // The product ID is passed as the identifier argument of the billing object's
                // Consume.
                billing.Consume(productID, callback);
            }
            else
            {
                if (callback != null)
                {
                    callback(false, null);
                }
            }
        }

        /// <summary>
        /// 빌링 매니저에서 사용하는 로딩 UI 감추기
        /// </summary>
        public void FinishPurchase()
        {
            if (LoadingUI != null)
            {
                LoadingUI.SetActive(false);
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Overlay shown during a purchase; when null, none is shown.
        /// </summary>
        public GameObject LoadingUI;

        /// <summary>
        /// 결제 내역을 저장하는 Key
        /// 앱 버전에 따라 달라진다
        /// </summary>
        private const string PurchasedInfoesPrefPrefix = "PurchasedInfoes";
        private string PurchasedInfoesPrefKey
        {
            get
            {
                // The key changes with Application.version, so each app version reads and writes
                // its own list.
                return PurchasedInfoesPrefPrefix + Application.version;
            }
        }

        /// <summary>
        /// 빌링 객체
        /// </summary>
        private Billing billing = null;

        #region Billing 추상클래스
        /// <summary>
        /// 플랫폼 공통 빌링 기능을 제공하는 추상 클래스
        /// </summary>
        private abstract class Billing : MonoBehaviour
        {
            /// <summary>
            /// Starts at None; Initialize starts the billing object only in this state.
            /// </summary>
            protected INIT_STATE initState = INIT_STATE.None;

            /// <summary>
            /// Set by subclasses and run through Callback and ResultCallback, which skip them when
            /// null.
            /// </summary>
            protected Action callback;
            protected Action<bool, string> resultCallback;

            public enum INIT_STATE
            {
                None,
                Initializing,
                Initialized
            }

            public INIT_STATE InitState { get { return initState; } }
            public abstract int ProductsCount { get; }
            public abstract int PurchaseCount { get; }

            protected virtual void Awake()
            {
                // Names the created GameObject after the concrete billing type.
                name = GetType().Name;
            }

            public abstract void Init(Action callback, string key = null, bool withPurchase = false);
            public abstract void QueryPurchases(Action callback);
            public abstract void RequestProductsDetail(List<string> productIDs, Action callback);
            public abstract Product GetProduct(int index);
            public abstract void Purchase(string productID, Action<bool, string> callback);
            public abstract void Consume(string identifier, Action<bool, string> callback);

            protected void Callback()
            {
                if (callback != null)
                {
                    callback();
                }
            }

            protected void ResultCallback(bool success, string result)
            {
                if (resultCallback != null)
                {
                    resultCallback(success, result);
                }
            }
        }
        #endregion
    }
}
