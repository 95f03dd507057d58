/*
 * Keeps registered sub-modules and passes Init, Start, per-frame Update, PrePurge and Purge on to
 * each in registration order. It registers itself with UpdateMgr and PurgeMgr when constructed.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubModuleMgr:IPurge,IUpdate{
	List<ISubModule> subSysList = new List<ISubModule>();

    public SubModuleMgr()
    {
        UpdateMgr.Regist(this);
        PurgeMgr.Regist(this);
    }

	public void RegistSubSystem(ISubModule subSys){
		subSysList.Add(subSys);	
	}
	public void InitSubSystems(){
		foreach(var item in subSysList){
			item.Init();
		}		
	}
	
	public void Update(){
		foreach(var item in subSysList){
			item.Update();
		}			
	}
	
	public void StartSubSystems(){
		foreach(var item in subSysList){
			item.Start();
		}		
	}

    //IPurge
    void IPurge.PrePurge()
    {
        // Leaves the update loop before sub-modules tear down.
        UpdateMgr.Remove(this);

        foreach(var item in subSysList)
        {
            item.PrePurge();
        }
    }

    void IPurge.Purge()
    {
        foreach(var item in subSysList)
        {
            item.Purge();
        }

        // After Purge the list is empty, so modules must be registered again before reuse.
        this.subSysList.Clear();
    }
}
