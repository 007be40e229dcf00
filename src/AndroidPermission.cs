/*
 * Checks and requests Android runtime permissions through static methods of a Java class, adding
 * the "android.permission." prefix to the short name the caller gives. RequestPremission stores a
 * target object and method name before asking the Java side. The answer comes back later as a
 * string through CallbackPermit, which turns it into a bool and forwards it with SendMessage. A
 * second request made before the first answer arrives overwrites the stored target.
 */
using UnityEngine;

public class AndroidPermission : MonoBehaviour {
	private const string PackageClassName = "com.zaltevik.RequestPermission";

    string callbackFuncName = string.Empty;
    GameObject callbackObject;
	AndroidJavaClass permissionManager;

    void Awake()
    {
    }

    /// <summary>
    /// 持っている許可名を確認 
    /// ### androidのマニフェストに必要な許可名を記していないと確認できない
    /// </summary>
    /// <param name="permission"></param>
    /// <returns></returns>
    public bool IsPermitted(string permission) 
	{
		var anch =new AndroidJavaClass(PackageClassName);
		if(anch == null) {
			Debug.Log("null");
			return true;
		}
        else
        {
            Debug.Log("get!!");
        }
        // A short name such as "CAMERA" is sent as "android.permission.CAMERA".
        return anch.CallStatic<bool>("hasPermission", "android.permission." + permission);
    }

    /// <summary>
    /// 許可を求める 
    /// ### androidのマニフェストに必要な許可名を記しているか確認
    /// </summary>
    /// <param name="permission"></param>
    /// <param name="obj"></param>
    /// <param name="funcName"></param>
    public void RequestPremission(string permission, GameObject obj, string funcName)
	{
        callbackObject = obj;
        callbackFuncName = funcName;

		var anch = new AndroidJavaClass(PackageClassName);
		anch.CallStatic("requestPermission", "android.permission."+ permission);
    }

    /// <summary>
    /// UnityPlayer:UnitySendMessage()によって呼ばれる
    /// </summary>
    /// <param name="str">呼び出されたとき渡される値</param>
    void CallbackPermit(string str)
    {
        bool permit = true;
        // Only the exact reply "OK" counts as granted; any other string, including an empty one,
        // gives false.
        if(str.CompareTo("OK") != 0)
        {
            permit = false;
        }
        // If no request has stored a target yet, the result is dropped.
        if (callbackObject != null)
        {
            callbackObject.SendMessage(callbackFuncName, permit);
        }
    }
}
