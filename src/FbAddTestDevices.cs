using UnityEngine;
using System.Security.Cryptography;
using System.Text;

using AudienceNetwork;

public class FbAddTestDevices : MonoBehaviour {

    void Start()
    {
        AddTestDevices();
    }

    void AddTestDevices() {
        Debug.Log("-- Adding audience network test devices ---");
#if UNITY_EDITOR
        Debug.Log("Test Id uses = " + GetAndroidAdMobID());
#endif

        AdSettings.AddTestDevice("<TEST_DEVICE_HASH_1>");
        AdSettings.AddTestDevice("<TEST_DEVICE_HASH_2>");
        AdSettings.AddTestDevice(GetAndroidAdMobID());
    }
       
    /// <summary>
    /// Ads test Id for the device = Md5Sum(Android Id);
    /// </summary>
    /// <returns></returns>
    public static string GetAndroidAdMobID()
    {
        AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject actObj = actClass.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject contResolver = actObj.Call<AndroidJavaObject>
            ("getContentResolver");
        AndroidJavaObject secureClass = new AndroidJavaObject
            ("android.provider.Settings$Secure");
        string id = secureClass.CallStatic<string>("getString",
            contResolver, "android_id");
        return Md5Sum(id).ToUpper();
    }
    public static string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // encrypt bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the encrypted bytes back to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }

}
