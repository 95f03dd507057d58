/*
 * Holds user and app identifiers for an Android build and turns them into query strings for pack
 * checks and downloads. The identifiers are loaded lazily from AndroidUtil the first time either
 * string is requested. Two coroutines also fetch a streaming-asset text file and a remote
 * FTPControl.json, storing the text on success and logging the error otherwise.
 */
using System.Collections;
using UnityEngine;

public class AndroidUser : 	MonoBehaviour
{
    private static AndroidUser _instance;
    private string appid;
    private string appkey;
    private string appstarcount;
    private string ispayuser;
    private string provinceid;
    private string cityid;
    private string versionName;
    private bool isInit;
    private string packString;
	private string FTPControlString;
	private bool NetQuickPay;

    private bool _quickPay;
	private bool _encrypt = true;

    public bool quickPay{
        set
        {
            _quickPay =value;
        }
		get
		{
			return _quickPay;
		}
    }

	public bool Encrypt
	{
		set {
			_encrypt = value;
		}
		get{
			return _encrypt;
		}
	}

    /// <summary>
    /// Lazily creates a GameObject named AndroidUser carrying this component the first time it is
    /// read; later reads return that same component.
    /// </summary>
    public static AndroidUser Instance
    {
        get 
        {
            if (_instance == null)
            {
                GameObject container = new GameObject("AndroidUser");
                _instance = container.AddComponent<AndroidUser>();
            }
            return _instance;
            
        }
    }


    /// <summary>
    /// Every identifier starts as "0", so the query strings are well formed even before init runs.
    /// </summary>
    public AndroidUser()
    {
        appid = "0";
        appkey = "0";
        appstarcount ="0";
        ispayuser ="0";
        provinceid ="0";
        cityid ="0";
        versionName ="0";
    }

    // Fields are separated by '|': appid|appkey|appstarcount|ispayuser|provinceid|cityid|versionName
    public void init(string userInfo)
    {
		// The input needs at least seven fields; fewer makes an index throw
		// IndexOutOfRangeException partway through, leaving the earlier fields already
		// overwritten.
		string[] sArray = userInfo.Split ('|');

		appid = sArray [0];
		appkey = sArray [1];
		appstarcount = sArray [2];
		ispayuser = sArray [3];
		provinceid = sArray [4];
		cityid = sArray [5];
		versionName = sArray [6];
    }



    public string getCheckPackStr() {


        if (!isInit)
        {
            init( AndroidUtil.Instance.getUserInfo());
            // isInit is set only after init returns, so a throw there leaves it false and the next
            // call retries. For example, appid 12, appkey k and no stored packversion give
            // appid=12&appkey=k&packversion=0.
            isInit = true;

        }



        return "appid=" + appid + "&appkey=" + appkey + "&packversion=" + PlayerData.GetString("packversion","0");

    }


    public string getDownPackStr()
    {
        if (!isInit)
        {
            init( AndroidUtil.Instance.getUserInfo());
            isInit = true;

        }

        return "appid=" + appid + "&appkey=" + appkey + "&appstarcount=" + appstarcount + "&ispayuser=" + ispayuser + "&provinceid="
            + provinceid + "&cityid=" + cityid+ "&versionName=" + versionName;

    }

    public IEnumerator getPacksString(string path)
    {
        WWW www = new WWW("file://" + Application.streamingAssetsPath + "/" + path);
       
        // Yields once per frame until the request finishes; on error packString keeps its previous
        // value.
        while (!www.isDone)
        {
            yield return null;
        }



        if (www.error != null)
        {
            Debugger.LogWarning(www.error);

        }
        else
        {


            Debugger.LogWarning(www.text);
            packString = www.text;


        }

    }

    public IEnumerator getFTPControl()
    {
        WWW www = new WWW(DownloadHost.Url("app/App/FTPControl.json"));

        while (!www.isDone)
        {
            yield return null;
        }



        if (www.error != null)
        {
            Debugger.LogWarning(www.error);

        }
        else
        {


            Debugger.LogWarning(www.text);
            FTPControlString = www.text;


        }
    }
}
