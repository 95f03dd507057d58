/*
 * Displays four store box textures loaded from the ConfigStoreSale asset. Init reads a bool from
 * the dialog parameter that picks the sale texture for the first slot, starts the loading
 * coroutine, and raises the panel to the next unused depth.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIStoreBoxDisplayDlg : UIDisplayBase {
	[SerializeField]UITexture t1;
	[SerializeField]UITexture t2;
	[SerializeField]UITexture t3;
	[SerializeField]UITexture t4;
	
	[SerializeField]private UIPanel panel;
	
	protected override void Init ()
	{
		var dlg = GetComponent<UINewDlg>();
		var prams = dlg.mParam;
		
		// Without a parameter, neither the textures load nor the panel depth is raised.
		if(prams == null) return;
		var onSale = prams.GetBool();
		StartCoroutine(LoadTexture(onSale));
		
		panel.depth = UIPanel.nextUnusedDepth;
	}
	
	public void handleOnClose()
	{
		Destroy (gameObject);
	}
	
	IEnumerator LoadTexture(bool onSale)
	{
		using (var loader = new AssetLoader())
		{
			// Waits for the load to finish; a missing object or VersionControl_StoreSale component
			// is thrown, caught below, logged, and the dialog hidden.
			yield return StartCoroutine(loader.LoadAsset("ConfigStoreSale"));
			try
			{
				if(loader.loadedGameObject == null) throw new Exception("动态加载ConfigStoreSale失败！！！");
				var vt = loader.loadedGameObject.GetComponent<VersionControl_StoreSale>();
				if(vt == null)  throw new Exception("动态包ConfigStoreSale结构错误,未检测到<VersionControl_StoreSale>脚本！！！");
				
				t1.mainTexture = onSale?vt.texSale: vt.tex1;
				t2.mainTexture = vt.tex2;
				t3.mainTexture = vt.tex3;
				t4.mainTexture = vt.tex4;
			}
			catch(Exception e)
			{
				Debugger.LogError(e.Message);
				gameObject.SetActive(false);
			}
		}
	}
	
	static string GetNormalTexName(int index)
	{
		return "storeBox" + index;
	}
	static string GetSaleTexName(int index)
	{
		return string.Format("storeBox{0}Sale", index);
	}
}
