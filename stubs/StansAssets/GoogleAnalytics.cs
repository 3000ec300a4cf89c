// Stand-in for Stan's Assets Google Analytics (SA.Analytics.Google): nothing goes over the network; each hit is built
// field by field as asked and, when sent, printed to the log.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace SA.Analytics.Google
{
    public enum HitType
    {
        SCREENVIEW,
        EVENT,
        TRANSACTION,
        ITEM,
        EXCEPTION
    }

    /// <summary>The analytics manager: its campaign settings (empty unless set), its client, and raw payloads.</summary>
    public class Manager : SA.Common.Pattern.Singleton<Manager>
    {
        public string CampaignSource = "";
        public string CampaignName = "";
        public string CampaignContent = "";

        readonly AnalyticsClient client = new AnalyticsClient();

        public static AnalyticsClient Client { get { return Instance.client; } }

        public static void Send(string data)
        {
            Debug.Log("[GoogleAnalytics] payload: " + data);
        }
    }

    /// <summary>Builds one hit at a time; the user id and campaign go with every hit once set.</summary>
    public class AnalyticsClient
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly List<KeyValuePair<string, string>> session = new List<KeyValuePair<string, string>>();
        string hitType = "hit";

        /// <summary>This install's client id: the device's own id.</summary>
        public string ClientID { get { return SystemInfo.deviceUniqueIdentifier; } }

        /// <summary>The screen name last set with remember true.</summary>
        public string LastScreenName { get; private set; }

        public void SetUserId(string id) { Put(session, "uid", id); }
        public void SetCampaignSource(string source) { Put(session, "campaign_source", source); }
        public void SetCampaignName(string name) { Put(session, "campaign_name", name); }
        public void SetCampaignMedium(string medium) { Put(session, "campaign_medium", medium); }

        public void CreateHit(HitType type)
        {
            fields.Clear();
            hitType = type.ToString().ToLowerInvariant();
        }

        /// <summary>Starts a screen view hit, on the last remembered screen when asked.</summary>
        public void CreateScreenViewHit(bool useLastScreenName)
        {
            CreateHit(HitType.SCREENVIEW);
            if (useLastScreenName && !string.IsNullOrEmpty(LastScreenName)) Set("screen", LastScreenName);
        }

        public void SetScreenName(string name, bool remember)
        {
            Set("screen", name);
            if (remember) LastScreenName = name;
        }

        public void SetScreenResolution(int width, int height) { Set("screen_resolution", width + "x" + height); }
        public void SetViewportSize(int width, int height) { Set("viewport", width + "x" + height); }
        public void SetUserLanguage(string language) { Set("language", language); }
        public void SetCustomDimension(int index, string value) { Set("cd" + index, value); }
        public void SetEventCategory(string category) { Set("category", category); }
        public void SetEventAction(string action) { Set("action", action); }
        public void SetEventLabel(string label) { Set("label", label); }
        public void SetEventValue(int value) { Set("value", value.ToString()); }
        public void SetDocumentTitle(string title) { Set("title", title); }
        public void SetDocumentPath(string path) { Set("path", path); }
        public void SetTransactionID(string id) { Set("transaction", id); }
        public void SetTransactionAffiliation(string affiliation) { Set("affiliation", affiliation); }
        public void SetCurrencyCode(string code) { Set("currency", code); }
        public void SetTransactionRevenue(float revenue) { Set("revenue", revenue.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public void SetTransactionShipping(float shipping) { Set("shipping", shipping.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public void SetTransactionTax(float tax) { Set("tax", tax.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public void SetItemName(string name) { Set("item_name", name); }
        public void SetItemCode(string code) { Set("item_code", code); }
        public void SetItemPrice(float price) { Set("item_price", price.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public void SetItemQuantity(int quantity) { Set("item_quantity", quantity.ToString()); }
        public void SetItemCategory(string category) { Set("item_category", category); }
        public void SetExceptionDescription(string description) { Set("exception", description); }
        public void SetIsFatalException(bool fatal) { Set("fatal", fatal ? "1" : "0"); }

        /// <summary>Prints the hit being built (with the session's user id and campaign) and starts over.</summary>
        public void Send()
        {
            var text = new StringBuilder("[GoogleAnalytics] ").Append(hitType).Append(" hit: cid=").Append(ClientID);
            foreach (var f in session) text.Append(", ").Append(f.Key).Append('=').Append(f.Value);
            foreach (var f in fields) text.Append(", ").Append(f.Key).Append('=').Append(f.Value);
            Debug.Log(text.ToString());
            fields.Clear();
            hitType = "hit";
        }

        void Set(string key, string value) { Put(fields, key, value); }

        static void Put(List<KeyValuePair<string, string>> list, string key, string value)
        {
            list.RemoveAll(f => f.Key == key);
            list.Add(new KeyValuePair<string, string>(key, value));
        }
    }
}
