/*
 * Bridges in-game purchases to the Android side. PayUtil, a lazily created singleton, attaches
 * PayListener to the Global object and passes that object's name to a Java helper so results can
 * be sent back to it. Order stores a callback under the pay code and starts the payment. The Java
 * side later calls OnPayResult, which parses the code and result and hands them to OnOrderFinish,
 * where the callback runs once and reports success when the result is 0.
 */
using UnityEngine;
using Umeng.GA;

public class PayListener:MonoBehaviour{

	public void OnPayResult(string result){
		Debugger.LogError (result);
		// Expects two integers, the pay code and the result; a non-numeric part makes int.Parse
		// throw.
		string[] arr = result.Split(Const.stringSplitSymble4, System.StringSplitOptions.RemoveEmptyEntries);
		
		if (arr.Length != 2)
		{
			Debugger.Log("result error:"+result);
		}
		
		int index = int.Parse(arr[0]);
		int code = int.Parse(arr[1]);
		
		PayUtil.Instance.OnOrderFinish(index,code);
	}
}

public class PayUtil
{
    private static PayUtil sInstance;

    private AndroidJavaClass J_class;
    private AndroidJavaObject J_object;

    private EventDictionary<int,bool> OrderFinishFunc = EventDictionary<int, bool>.Create();
    
    public PayUtil()
    {
        // The listener must sit on this object, because its name is what the Java side is given
        // for sending results.
        GameObject payListener = Global.FindSingInstance();

        PayListener pListener = payListener.GetComponent<PayListener>();
        if (pListener == null)
        {
            pListener = payListener.AddComponent<PayListener>();
        }
        
        try
        {
            // Creation failures are only logged, leaving J_class or J_object null; the methods
            // that check J_object then fall back or do nothing.
            J_class = new AndroidJavaClass("com.util.PayUtil");
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);   
        }

        try
        {
            J_object = J_class.CallStatic<AndroidJavaObject>("Instance", payListener.name);
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);   
        }

    }

	public static PayUtil Instance {
		get {
            if (sInstance == null)
            {
                sInstance = new PayUtil();

                //注册Quit
                Global.Instance.RetistOnApplicationQuit(sInstance.ExitGame);   
            }
			return sInstance;
		}
	}
    
    /// 根据配置规则Order
    public void Order(int paycode,System.Action<bool> payFinish)
    {
       // The callback is stored before the payment starts, so the failure path below can still
       // find it.
       OrderFinishFunc.RegistEventSingle(paycode,payFinish);

        try
        {
            // AndroidUtil chooses between the Java helper's own Order and the default SDK pay
            // call.
            if (AndroidUtil.Instance.CustomOrder())
            {
                J_object.Call("Order", paycode.ToString());
            }
            else
            { 
                //执行默认的支付方法
                AndroidTools.SDKControl.CallStatic("pay", paycode.ToString(), string.Empty);
            }
        }
        catch (System.Exception e)
        {
            Debugger.Log(e.Message);
            // Any exception is reported as result 1, so the caller's callback receives false.
            OnOrderFinish(paycode, 1); 
        }
    }

    //支付结束回调
    public void OnOrderFinish(int code, int result)
    {
        LoadingUIMgr.HideLoading3();
        Global.Instance.Resume();

        // Only result 0 counts as success; the callback is removed so each order completes once.
        this.OrderFinishFunc.ExecuteAndRemove(code, result == 0);

        Debugger.Log("------- OnOrderFinish:"+result);
    }

    // 支付渠道
    public PaySDK GetValidOperator()
    {
        PaySDK retSDK = PaySDK.NONE;
        try
        {
            int iOpt = J_object.Call<int>("GetDefaultID");
            // Known IDs map to specific PaySDK values; any other ID, or a failing call, yields
            // NONE.
            switch (iOpt)
            {
                //移动MM
                case 2: retSDK = PaySDK.YDMM; break;
                    //移动基地
                case 3: retSDK = PaySDK.YDJD; break;
                    //联通混合
                case 4: retSDK = PaySDK.Unicom_Blend; break;
                    //電信混合
                case 5: retSDK = PaySDK.Telcom_Blend; break;
                default: break;
            }
        }
        catch(System.Exception e)
        {
            retSDK = PaySDK.NONE;
            Debugger.Log(e.Message);
        }
        return retSDK;
    }

    public Umeng.GA.PaySource GetSource()
    {
        return PaySource.SMS;        
    }

    public void ExitGame()
    {
        // Lets the Java side handle exit when it exists; otherwise Unity quits directly.
        if (J_object != null)
        {
            J_object.Call("ExitGame"); 
        }
        else
        {
            Application.Quit();
        }       
    }

    //在游戏界面 登入界面
    public void SDKLogin()
    {
        if (J_object != null)
        {
            J_object.Call("SDKLogin"); 
        }
    }

    //判断渠道的exit游戏方式
    public bool exitGameUseChannel()
    {
        bool retVal = false;
        try
        {
            // True only when the Java side returns 1.
            retVal = J_object.Call<int>("exitGameUseChannel") == 1;
        }
        catch (System.Exception e)
        {
            retVal = false; 
            Debugger.Log(e.Message);
        }

        return retVal;
    }

    #region

    //游戏暂停
    public void GamePause()
    {
        if (J_object != null)
        {
            J_object.Call("GamePause");
        }
    }

    public void MoreGame()
    {
        if (J_object != null)
        {
            J_object.Call("MoreGame");
        }
    }

    #endregion

}//end class
