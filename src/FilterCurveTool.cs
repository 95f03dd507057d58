/*
 * In the editor gizmo pass, sets the global curve shader inputs to no bending and the effect
 * distance to 1000.
 */
using UnityEngine;

public class FilterCurveTool : MonoBehaviour 
{
    void OnDrawGizmos() 
    {
        //全局计算视向量用的参数，这里的原点就是摄像机观察点在曲面上的投影点，下面四个参数是弧向量后面的就是我所讲的将对前进方向产生影响的弯曲程度调整数值。数值为负即为反方向弯曲。这里需要注意的是right方向的计算基准点和forward方向的有所不同
        Shader.SetGlobalVector("_CurveDirection", new Vector4(0, 0f, 0, 0));
        //全局参数用于控制视野范围
        Shader.SetGlobalFloat("_EffectDistance", 1000);
    }
}
