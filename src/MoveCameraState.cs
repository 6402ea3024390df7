/// <summary>
/// 移动的情况
/// </summary>
public enum MoveCameraState
{
    /// <summary>
    /// Numeric values are explicit, so code storing them as integers keeps working if members are
    /// reordered.
    /// </summary>
    wait=0,//在动态效果中
    UP=1,//向上移动
    Down=2,//向下移动
    End=3//静止状态
}
