/*
 * Moves an obstacle as set in the Inspector. It may spin every frame, and on InitGame it may
 * mirror itself across x and then move back and forth along x, y or both with DOTween. DOKill
 * stops any tweens on its transform.
 */
using UnityEngine;
using DG.Tweening;

public class ObstacleBasic : MonoBehaviour
{
    [SerializeField]
    [Tooltip("是否镜像")]
    bool IsMirror;
    [SerializeField]
    [Tooltip("是否左右移动")]
    bool IsMoveX;
    [SerializeField]
    [Tooltip("左右移动距离")]
    float Distance_X;
    [SerializeField]
    [Tooltip("是否上下移动")]
    bool IsMoveY;
    [SerializeField]
    [Tooltip("上下移动距离")]
    float Distance_Y;
    [SerializeField]
    [Tooltip("移动速度")]
    float MoveSpeed;
    [SerializeField]
    [Tooltip("是否旋转")]
    bool IsRotate;

    [SerializeField]
    [Tooltip("旋转速度")]
    float RotateSpeed;
    [SerializeField]
    [Tooltip("是否顺时针旋转")]
    bool IsClockwise;
    void Start()
    {
 
    }

    
    void Update()
    {
        if (IsRotate)
        {
            // Rotate is called every frame without delta time, so RotateSpeed is in degrees per
            // frame; clockwise uses a negative z angle.
            int dir = 1;
            if (IsClockwise)
            {
                dir = -1;
            }
            transform.Rotate(new Vector3(0, 0, RotateSpeed * dir));
        }
    }

    void OnEnable()
    {
        
    }
    //对外开放接口 进入关卡就开始执行
    public void InitGame()
    {
        if (IsMirror)//如果需要做镜像处理
        {
            //左边篮筐X减右边篮筐X 大于0就表示 左和右变换
            if (Player._Ins.NowBasket.transform.localPosition.x - Player._Ins.NextBasket.transform.localPosition.x>0)
            {
                Vector3 mTemp = transform.localPosition;
                mTemp.x = -mTemp.x;
                transform.localPosition = mTemp;
            }
        }
        Vector3 tempPos = transform.localPosition;
        Vector3 TargetPos = tempPos;
        if (IsMoveX)
        {
            // The path is centred on the placed position: with x at 2 and Distance_X of 4, the
            // obstacle starts at 0 and swings out to 4.
            tempPos.x -= Distance_X / 2;
            TargetPos.x = tempPos.x + Distance_X;
        }
        if (IsMoveY)
        {
            tempPos.y-= Distance_Y/2;
            TargetPos.y = tempPos.y + Distance_Y;
        }
        if (IsMoveX||IsMoveY)
        {
            transform.localPosition = tempPos;
            // MoveSpeed is the duration in seconds of one leg, so larger values move slower; a
            // loop count of -1 repeats until DOKill.
            transform.DOLocalMove(TargetPos, MoveSpeed, false)
                .SetLoops(-1, LoopType.Yoyo);
        }
    }

    public void DOKill()
    {
        transform.DOKill();
    }
}
