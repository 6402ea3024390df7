/*
 * Tween demo: after DOTween setup with errors-only logging, both cubes move by (-2, 2, 0) and back
 * forever, A by shortcut and B by generic tween.
 */
using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;

    void Start()
    {
        
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        
        cubeA.DOMove(new Vector3(-2, 2, 0), 1f).SetRelative().SetLoops(-1, LoopType.Yoyo);

        
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1)
            .SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
