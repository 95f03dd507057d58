/*
 * Wraps calls into an Android Java helper class through Unity's JNI bridge and turns the replies
 * into plain C# values for the game. A single shared instance is created on first use, and its
 * constructor loads the Java class and the object returned by its static "Instance" method. Each
 * query goes through UtilMethod, which calls that object and falls back to a default supplied by
 * the caller when the call throws. Several methods then reshape the returned text, for example by
 * splitting it on '-', parsing it as an int or comparing it with a flag value.
 */
using UnityEngine;

public class AndroidUtil
{
	private static AndroidUtil sInstance;
	private AndroidJavaClass util_class;
	private AndroidJavaObject util_object;
	/// <summary>
	/// If either lookup throws, the error is only logged and the fields stay null, so every later
	/// UtilMethod call fails inside its try and returns its default.
	/// </summary>
	public AndroidUtil()
	{
		try{
			util_class = new AndroidJavaClass("com.util.UtilAPI");
			util_object = util_class.CallStatic<AndroidJavaObject>("Instance");
		}catch(System.Exception e){
			Debugger.Log(e.Message);
		}
	}
	/// <summary>
	/// The first access constructs the instance, and every later access reuses it.
	/// </summary>
	public static AndroidUtil Instance{
		get{
			if(sInstance == null)
				sInstance = new AndroidUtil();
			return sInstance;
		}
	}
	/// <summary>
	/// Works like UtilMethod but calls a static method on the Java class instead of the object from
	/// "Instance".
	/// </summary>
	private T UtilStaticMethod<T>(T defaultValue, string method, params object[] args)
	{
		T result = defaultValue;
		try{
			result = util_class.CallStatic<T>(method, args);
		}catch(System.Exception e){
			result = defaultValue;
			Debugger.Log(e.Message);
		}
		return result;
	}
	private T UtilMethod<T>(T defaultValue, string method, params object[] args)
	{
		T result = defaultValue;
		try{
			result = util_object.Call<T>(method, args);
		}catch(System.Exception e){
			result = defaultValue;
			Debugger.Log(e.Message + ", method:" + method);
		}
		return result;
	}
	public bool IsQuickPay() {
		int result = UtilMethod(0, "QuickPay");
		return result == 1;
	}
	public string getUserInfo(){
		string result = UtilMethod("365|5146|0|0|0|0|0", "getUserInfo");
		return result;
	}

	
	public bool isWeChatPay() {
		int result = UtilMethod(0, "WeChat");
		return result == 1;
	}
	public string getBundleVersion()
	{
		return UtilMethod("1.0", "getAppVersion");
	}
	public string getInstallChannel()
	{
		return "2200000014";
	}

	public string getProvinceID()
	{
		string provinceID = UtilMethod("0", "getProvinceID");
		// Appends a slash to the value, so "12" becomes "12/" and the fallback becomes "0/".
		return provinceID + "/";
	}
	public string getChannelId(){
		string channelId = UtilMethod("5146", "getChannelId");
		return channelId;
	}
	/// <summary>
	/// 套餐样式
	/// </summary>
	/// <returns>The pack style.</returns>
	public string GetPackStyle()
	{
		string packStyle = UtilMethod("1", "getPopupEntityData", new object[] { 11 });
		return packStyle;
	}

	/// <summary>
	/// 按钮字样
	/// </summary>
	/// <returns>The bt font.</returns>
	public int GetBtnFont() {
		// int.Parse runs outside UtilMethod's try, so non-numeric text throws to the caller
		// instead of turning into the default.
		int btnFont = int.Parse(UtilMethod("1", "getPopupEntityData", new object[] { 12 }));
		//返回值：
		//0--购买；1--领取；2-确定
		return btnFont;
	}

	/// <summary>
	/// 道具赠送方式
	/// </summary>
	/// <returns>The role pack code.</returns>
	public int getRolePackCode() {
		int code = int.Parse(UtilMethod("2", "getPopupEntityData", new object[] { 13 }));
		//返回值
		//0--赠送当前场景
		//1--赠送主角
		//2--赠送所有场景
		return code;
	}

	/// <summary>
	/// 新手礼包弹出位置 
	/// </summary>
	/// <returns>The show role probability.</returns>
	public int getShowRoleProbability() {
		int probability = int.Parse(UtilMethod("100", "getPopupEntityData", new object[] { 14 }));
		return probability;
	}

	
	
	/// <summary>
	/// 判断微信走什么支付方式
	/// </summary>
	/// <returns>The pay type.</returns>
	/// <param name="index">Index.</param>
	public string getPayType(int index) {
		string result = "default";
		
		if(isWeChatPay()) {
			
			//服务器返回的是：
			//"1-1"  表示首充为直支付，复充为直支付
			//"1-0"	表示首充为直支付，复充为zp
			//"0-1"	表示首充为z支付，复充2为直支付
			//"1"	表示首充和续充都为直支付
			//"0"	表示首充和复充,都为z支付
			//"2"	表示云支付
			string yFlag = UtilMethod("default", "getPopupEntityData", new object[] { 9 });
			// For example, "1-0" with index 1 gives "0", and index 2 gives "default". A failed
			// call returns "default", which splits into a single element.
			string[] yFlags = yFlag.Split('-');
			
			if(index < yFlags.Length) {
				result =  yFlags[index];
			}
		}
		
		return result; 
	}
	/// <summary>
	/// 加密
	/// </summary>
	/// <returns>The encrypt.</returns>
	public bool getEncrypt()
	{
		string yEncrypt = UtilMethod("1", "getPopupEntityData", new object[] { 8 });
		// Returns true only for the exact text "0", so the fallback "1" gives false.
		if (yEncrypt == "0")
			return true;
		else
			return false;
	}

	public int[] getRevivePayList()
	{
		string yString = UtilMethod("105-106-107-108", "getPopupEntityData", new object[] { 7 });
		// An empty reply is treated the same as a failed call. "105-106" becomes {105, 106}.
		if (yString == string.Empty)
			yString = "105-106-107-108";
		string[] yBack = yString.Split(new char[] { '-' }); 
		int[] yPayList = new int[yBack.Length];
		for (int i = 0; i < yBack.Length; i++)
			yPayList[i] = int.Parse(yBack[i]);
		return yPayList;
	}

	public bool checkApk()
	{
		bool result = true;
		try{
			// A nonzero result counts as success. When the call throws, the method also returns
			// true.
			result = AndroidTools.SDKControl.CallStatic<int>("checkApkMd5", new object[] {"dalvivoHH"}) != 0;
		}catch(System.Exception e){
			result = true;
			Debugger.Log(e.Message);
		}
		return result;


	}
	/// <summary>
	/// android得到设备码
	/// </summary>
	/// <returns>The user identifier.</returns>
	public string getUserId()
	{
		return string.Empty;
	}
	public void toast(string showinf)
	{
	}

	/// <summary>
	/// 获取是否开启GetButton模式
	/// </summary>
	/// <returns><c>true</c>, if selected get button was opened, <c>false</c> otherwise.</returns>
	public bool IsGetButton() {
		int type = UtilMethod(1, "getButtonType");
		// 1  按钮是确定 0购买
		return type == 1;
	}

	/// <summary>
	/// 选择关闭按钮
	/// </summary>
	public bool IsSelectClose() {
		int type = UtilMethod(1, "getExitType");
		// 1  关闭  0不关闭
		return type == 1;
	}

	/// <summary>
	/// 获取包名
	/// </summary>
	public string getBundleIdentifier() {
		return UtilMethod("Editor", "getPackname");
	}

	public bool IsLottery() {
		int type = UtilMethod(1, "IsLottery");
		return type == 1;
	}

	public bool IsQQActivity() {
		int type = UtilMethod(0, "IsQQActivity");
		return type == 1;
	}


	/// <summary>
	/// 销售价格是否明了，暂用于月卡
	/// </summary>
	/// <value><c>true</c> if sale price obvious; otherwise, <c>false</c>.</value>
	public bool SalePriceObvious(){
		int type = UtilMethod(1, "SalePriceObvious");
		// The check is reversed here: 0 means true, so the fallback 1 gives false.
		return type == 0;
	}

	/// <summary>
	/// 自定义订单
	/// </summary>
	/// <returns><c>true</c>, if order was customed, <c>false</c> otherwise.</returns>
	public bool CustomOrder(){

		int type = UtilMethod(0, "CustomOrder");

		return type == 1;
	}
}
