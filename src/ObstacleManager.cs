/*
 * Lays out one obstacle arrangement per basket Type, placed relative to the BasketBall and
 * NowBasket positions, and keeps some pieces spinning. SetObstacle first hides and untweens every
 * list entry through HideAllObstacle, then a switch on Type moves, scales and activates chosen
 * entries of Obstacle_List. Some cases add an endless DOTween loop or set a rotation flag that
 * Update reads each frame. A Type with no case leaves every obstacle hidden, and InitGame is the
 * same reset.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
public class ObstacleManager : MonoBehaviour
{
    /// <summary>
    /// Needs at least eight entries, since the cases index up to entry 7.
    /// </summary>
    public List<Transform> Obstacle_List = new List<Transform>();

    /// <summary>
    /// IsRotate_4 spins entry 3, IsRotate_5 entry 4 and IsRotate_11 entry 6.
    /// </summary>
    bool IsRotate_4 = false;
    bool IsRotate_5 = false;
    bool IsRotate_11 = false;

    void Start()
    {

    }

    /// <summary>
    /// Rotation is applied per frame, so at 60 frames per second -3 degrees per frame turns 180
    /// degrees per second.
    /// </summary>
    void Update()
    {
        if (IsRotate_4)
        {
            Obstacle_List[3].transform.Rotate(new Vector3(0f, 0f, -3f));
        }

        if (IsRotate_5)
        {
            Obstacle_List[4].transform.Rotate(new Vector3(0f, 0f, -3f));
        }

        if (IsRotate_11)
        {
            Obstacle_List[6].transform.Rotate(new Vector3(0f, 0f, -1.5f));
        }
    }

    public void InitGame()
    {
        HideAllObstacle();
    }

    /// <summary>
    /// The vectors are copies, so the offsets below never move the callers' values.
    /// </summary>
    public void SetObstacle(Vector3 NowBasket, Vector3 BasketBall, int Type)
    {
        HideAllObstacle();

        switch (Type)
        {
            case 4:
                // Entry 0 sits 2 units above BasketBall.
                BasketBall.y += 2f;
                Obstacle_List[0].localPosition = BasketBall;
                Obstacle_List[0].gameObject.SetActive(true);
                break;
            case 5:
                // Entry 1 moves 0.75 away from NowBasket's side and 0.5 up: with NowBasket.x 1 and
                // BasketBall.x 0 it lands at x -0.75.
                if (NowBasket.x - BasketBall.x > 0)
                {
                    BasketBall.x -= 0.75f;
                }
                else
                {
                    BasketBall.x += 0.75f;
                }
                BasketBall.y += 0.5f;
                Obstacle_List[1].localPosition = BasketBall;
                Obstacle_List[1].localScale = new Vector3(0.5f, 0.5f, 0f);
                Obstacle_List[1].gameObject.SetActive(true);
                break;
            case 6:
                // Shifts 2 toward x 0, crossing it when closer than 2: x 2.5 gives 0.5 and x -1
                // gives 1.
                if (BasketBall.x > 0)
                {
                    BasketBall.x -= 2.0f;
                }
                else
                {
                    BasketBall.x += 2.0f;
                }

                Obstacle_List[1].localPosition = BasketBall;
                Obstacle_List[1].localScale = new Vector3(0.5f, 0.8f, 0f);
                Obstacle_List[1].gameObject.SetActive(true);
                break;
            case 7:
                Obstacle_List[3].localPosition = BasketBall;
                IsRotate_4 = true;
                Obstacle_List[3].gameObject.SetActive(true);

                break;
            case 8:
                BasketBall.x = 0f;
                // Entry 4 goes halfway between the two y values at x 0: BasketBall.y 6 and
                // NowBasket.y 2 give y 4.
                BasketBall.y -= (BasketBall.y - NowBasket.y) / 2f;
                Obstacle_List[4].localPosition = BasketBall;
                IsRotate_5 = true;
                Obstacle_List[4].gameObject.SetActive(true);
                break;


            case 9:
                if (BasketBall.x > 0)
                {
                    BasketBall.x -= 2;
                }
                else
                {
                    BasketBall.x += 2;
                }
                Obstacle_List[2].localPosition = BasketBall;
                Obstacle_List[2].localScale = Vector3.one * 0.5f;
                Obstacle_List[2].gameObject.SetActive(true);

                break;
            case 10:
                BasketBall.y += 1.5f;
                Obstacle_List[5].localPosition = BasketBall;
                Obstacle_List[5].gameObject.SetActive(true);
                break;
            case 11:
                Obstacle_List[6].localPosition = BasketBall;
                Obstacle_List[6].gameObject.SetActive(true);
                IsRotate_11 = true;
                break;
            case 12:
                // Entry 0 goes 1.2 to either side with even odds.
                float tipValue = UnityEngine.Random.Range(0f, 1f);
                if (tipValue > 0.5f)
                {
                    BasketBall.x += 1.2f;
                }
                else
                {
                    BasketBall.x -= 1.2f;

                }
                Obstacle_List[0].localPosition = BasketBall;
                Obstacle_List[0].gameObject.SetActive(true);
                break;
            case 13:
                // Entry 0 goes 1.2 toward +x and entry 7 1.2 toward -x, on either side of
                // BasketBall.
                Vector3 leftV3 = BasketBall;
                leftV3.x += 1.2f;

                Vector3 rightV3 = BasketBall;
                rightV3.x -= 1.2f;

                Obstacle_List[0].localPosition = leftV3;
                Obstacle_List[0].gameObject.SetActive(true);
                Obstacle_List[7].localPosition = rightV3;
                Obstacle_List[7].gameObject.SetActive(true);
                break;

            case 14:
                BasketBall.y += 2f;
                Obstacle_List[1].localPosition = BasketBall;
                Obstacle_List[1].localScale = new Vector3(0.5f, 0.5f, 0f);
                Obstacle_List[1].gameObject.SetActive(true);
                break;
            case 15:
                // A coin flip picks the side: entry 0 goes 1.2 one way and entry 1 goes 2 the
                // other way.
                float AddValue = UnityEngine.Random.Range(0f, 1f);
                Vector3 Bar1 = BasketBall;
                Vector3 Bar2 = BasketBall;
                if (AddValue > 0.5f)
                {
                    Bar1.x += 1.2f;
                    Bar2.x -= 2.0f;
                }
                else
                {
                    Bar1.x -= 1.2f;
                    Bar2.x += 2.0f;
                }
                Obstacle_List[0].localPosition = Bar1;
                Obstacle_List[0].gameObject.SetActive(true);

                Obstacle_List[1].localPosition = Bar2;
                Obstacle_List[1].localScale = new Vector3(0.5f, 0.5f, 0f);
                Obstacle_List[1].gameObject.SetActive(true);

                break;


            case 16:
                // Entry 2 starts mirrored across x 0 and tweens to x 0 over 2 s, back and forth
                // without end until HideAllObstacle kills it.
                BasketBall.x = -BasketBall.x;
                Obstacle_List[2].localPosition = BasketBall;
                Obstacle_List[2].localScale = new Vector3(0.5f, 0.5f, 0f);
                Obstacle_List[2].gameObject.SetActive(true);




                Obstacle_List[2].transform.DOLocalMoveX(0, 2f).SetLoops(-1, LoopType.Yoyo);

                break;
            case 17:
                if (BasketBall.x > 0)
                {
                    BasketBall.x -= 1.8f;
                }
                else
                {
                    BasketBall.x += 1.8f;
                }
                // Entry 1 shifts 1.8 toward x 0 and 0.5 down, then bobs between that y and one
                // unit higher every 2 s.
                BasketBall.y -= 0.5f;
                Obstacle_List[1].localPosition = BasketBall;
                Obstacle_List[1].localScale = new Vector3(0.5f, 0.5f, 0f);
                Obstacle_List[1].gameObject.SetActive(true);
                Obstacle_List[1].transform.DOLocalMoveY(BasketBall.y + 1, 2f).SetLoops(-1, LoopType.Yoyo);


                break;
        }



    }

    void HideAllObstacle()
    {
        for (int i = 0; i < Obstacle_List.Count; i++)
        {
            if (Obstacle_List[i].gameObject.activeSelf)
                Obstacle_List[i].gameObject.SetActive(false);

            // DOKill runs for every entry, hidden or not, so loops from cases 16 and 17 stop
            // before an entry is reused.
            Obstacle_List[i].transform.DOKill();
        }

        // Clearing the flags stops Update from spinning entries that are now hidden.
        IsRotate_4 = false;
        IsRotate_5 = false;
        IsRotate_11 = false;
    }

}
