/*
 * Abstract ScriptableObject config base: resetData passes string rows to a subclass's reset while
 * isCreate is raised, and OnEnable builds lookups through initDict only when the flag is down.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.gamelogic.script {
  using UnityEngine;
  public abstract class AbstractConfig : ScriptableObject , IConfig {
    protected abstract void generalList();
  
    protected abstract void initDict();
    public abstract void reset(List<List<string>> data);
    public bool isCreate=true;
    public void resetData(List<List<string>> data){
        isCreate=true;
        reset(data);
        isCreate=false;
    }
    /// <summary>
    /// Skipped while isCreate is true, which is also its default until a resetData call clears it.
    /// </summary>
    void OnEnable(){
        if(isCreate){return;}
        initDict();
    }
  }
}
