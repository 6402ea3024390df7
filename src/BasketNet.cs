/*
 * A net that catches the ball, lets the player pull it back to aim, and launches the ball along
 * the pulled direction. When an object tagged Ball enters the trigger while no launch is running,
 * OnTriggerEnter2D parents it under nBallRoom, plays the catch animation and, 0.1 s later, hooks
 * StartTouch, moveKuang and DumpBall to the static GameTouch events. moveKuang reads
 * GameData.TouchPower and TocuhAngle to rotate and pull the net and to compute ShootVec3, and
 * DumpBall plays either a shake or a shoot animation. The ball actually leaves in AniAction(1),
 * which unhooks input, fires the ball and zeroes the shared touch values.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BasketNet : MonoBehaviour
{
    /// <summary>
    /// Scales pull strength into launch speed: ShootVec3 is nForce times TouchPower along the net's
    /// up direction.
    /// </summary>
    public float nForce;

    /// <summary>
    /// True from InitGame until the first launch from this net, which adds one to GameData.Perfect.
    /// </summary>
    bool IsFristShoot;
    public SpriteRenderer nNet;
    public Transform nBallRoom;
    public Animator m_ObjAni;
    public GameObject Gold; //金币
    /// <summary>
    /// A pull at or below this strength cancels the shot: no aim line is drawn and DumpBall plays
    /// ShakeNet instead of ShootNet.
    /// </summary>
    public float minPower = 0.5f;

    public List<Sprite> NetSpriteList = new List<Sprite>();
    /// <summary>
    /// Multiplies how far the net sprite is pulled down per unit of TouchPower.
    /// </summary>
    public float NetPowerNum = 1;

    /// <summary>
    /// Rest pose captured in InitGame; moveKuang offsets from StartVec3 and StartTouch puts the
    /// ball room back at BallStartVec3.
    /// </summary>
    Vector3 StartVec3;
    Vector3 BallStartVec3;
    Vector3 StartScale;
    Vector3 ShootVec3;
    /// <summary>
    /// Set during a launch so the trigger ignores the departing ball; ResetGame clears it 0.05 s
    /// later.
    /// </summary>
    bool IsShoot = false;

    Animation FasheAni;
    GameObject FitEffect;
    GameObject PerfectEffect;

    /// <summary>
    /// Ball currently held: set on catch, cleared right after launch, reported by HaveBall.
    /// </summary>
    Ball nBall;

    void Start()
    {
        // The three effect children must exist at these paths under the net.
        FasheAni = transform.Find("Effect/Fashe").GetComponent<Animation>();
        FasheAni.gameObject.SetActive(false);
        FitEffect = transform.Find("Effect/fit").gameObject;
        FitEffect.SetActive(false);
        PerfectEffect = transform.Find("Effect/effects_perfect").gameObject;
        PerfectEffect.SetActive(false);

        Gold.SetActive(false);
    }

    void Update()
    {
  
    }

    /// <summary>
    /// The handlers are assigned rather than added, so whichever net called this last owns the
    /// touch input.
    /// </summary>
    void AddHandle()
    {
        GameTouch._InputStartEvent = StartTouch;
        GameTouch._InputMoveEvent = moveKuang;
        GameTouch._InputEndEvent = DumpBall;
    }

    void DelHandle()
    {
        GameTouch._InputStartEvent = null;
        GameTouch._InputMoveEvent = null;
        GameTouch._InputEndEvent = null;
    }

    public void InitGame()
    {
        IsFristShoot = true;
        nNet.transform.localPosition = new Vector3(0f, -0.95f, 0f);
        nNet.transform.localScale = Vector3.one;
        nBallRoom.localPosition = new Vector3(0f, -0.88f, 0f);
        
        // The rest pose is read only after the fixed positions above are applied.
        StartVec3 = nNet.transform.localPosition;
        BallStartVec3 = nBallRoom.localPosition;
        StartScale = nNet.transform.localScale;
        // The effect fields are assigned in Start, so these checks cover InitGame running before
        // Start.
        if (FitEffect != null)
        {
            FitEffect.SetActive(false);
        }
        if (PerfectEffect != null)
        {
            PerfectEffect.SetActive(false);
        }
        if (FasheAni != null)
        {
            FasheAni.gameObject.SetActive(false);
        }
        nNet.sprite = NetSpriteList[0];


        // A coin can only appear when BasketNetNum is positive; then it shows with probability
        // Gold_Rate, so a rate of 0.3 shows it on about three draws in ten.
        if (GameData.BasketNetNum > 0)
        {
            float scale = UnityEngine.Random.Range(0.0f, 1.0f);
            if (scale < GameData.Gold_Rate)
            {
                Gold.transform.localPosition = new Vector3(0f, 1.3f, 0f); 
                Gold.SetActive(true);

            }
            else
            {
                Gold.SetActive(false);
            }
        }
        else
        {
            Gold.SetActive(false);
        }



        Invoke("PlayWaitNetAni", 0.2f);

    }

    void PlayWaitNetAni()
    {
        m_ObjAni.Play("WaitNet2", -1, 0);
        // Update(0f) applies the clip's first frame at once after restarting it at normalized time
        // 0.
        m_ObjAni.Update(0f);
        m_ObjAni.speed = 1f;
    }

    void StartTouch()
    {
        nBallRoom.localPosition = BallStartVec3;

        // Disabling the animator stops it from driving the net while moveKuang positions it by
        // hand.
        m_ObjAni.enabled = false;
    }

    void moveKuang()
    {
        Quaternion AngleRot = Quaternion.AngleAxis(-GameData.TocuhAngle,Vector3.forward);
        transform.localRotation = AngleRot;

        Vector3 Retip = nNet.transform.localRotation.eulerAngles;
        // Angles above 180 turn the net sprite 180 degrees around y, mirroring it.
        if (GameData.TocuhAngle > 180)
        {
            Retip.y = 180f;
        }
        else
        {
            Retip.y = 0f;
        }
        nNet.transform.localRotation = Quaternion.Euler(Retip);


        float moveValue = GameData.TouchPower;

        Vector3 EndVec3 = StartVec3;
        // Pull depth grows linearly: TouchPower 0.6 with NetPowerNum 1 drops the net 0.93 below
        // its rest y.
        EndVec3.y -= 1.55f * moveValue * NetPowerNum;


        nNet.transform.localPosition = EndVec3;

        // Turns the net's world z rotation into the direction its up axis points: 0 degrees gives
        // (0,1), 90 degrees gives (-1,0).
        Vector3 tipAngle = transform.rotation.eulerAngles;
        float rad = tipAngle.z;
        float tipx = -Mathf.Sin(Mathf.PI * rad / 180f);
        float tipy = Mathf.Cos(Mathf.PI * rad / 180f);

        // With nForce 10, power 0.6 and rotation 0 this is (0,6,0).
        ShootVec3 = nForce * GameData.TouchPower * new Vector3(tipx, tipy, 0);

        if (moveValue > minPower)
        {
            Player._Ins.ShowAimLine(true);
            // Uses the held ball's gravity scale; nBall is set on catch, before AddHandle hooks
            // this handler.
            Player._Ins.DrawLine(ShootVec3, nBall.My_Rigid2D.gravityScale);
        }
        else
        {
            Player._Ins.ShowAimLine(false);
        }
    }

    /// <summary>
    /// Runs on touch release; the ball is launched only in AniAction(1), not here.
    /// </summary>
    void DumpBall()
    {
        Player._Ins.ShowAimLine(false);
    



        m_ObjAni.enabled = true;
        // A weak pull cancels: the net shakes, eases back upright over 0.25 s and ErrorTouch is
        // hidden, while input stays hooked so the player can aim again.
        if (GameData.TouchPower <= minPower)
        {
            m_ObjAni.Play("ShakeNet", -1, 0);
            m_ObjAni.Update(0f);
            m_ObjAni.speed = 1f;
            nNet.transform.localScale = Vector3.one;
            transform.DOLocalRotate(Vector3.zero, 0.25f);
            Player._Ins.ErrorTouch.SetActive(false);
        }
        else
        {
            m_ObjAni.Play("ShootNet", -1, 0);
            m_ObjAni.Update(0f);
            m_ObjAni.speed = 1f;
            nNet.transform.localScale = Vector3.one;
        }
    }

    void ResetGame()
    {
        nBall = null;
        IsShoot = false;
    }

    public void ShowNetImage(int ID)
    {
        nNet.sprite = NetSpriteList[ID];
    }


    /// <summary>
    /// ID 0 does nothing; ID 1 performs the launch.
    /// </summary>
    public void AniAction(int ID)
    {
        if (ID == 0)
        {

        }
        else if (ID == 1)
        {
            GameData.Bounce = 0;
            if (IsFristShoot)
            {
                GameData.Perfect += 1;
                IsFristShoot = false;
            }
            FasheAni.gameObject.SetActive(true);
            FasheAni.Play("effects_fk_fashe");

            // Input is unhooked before the ball leaves, so touches do nothing until a net catches
            // the ball and calls AddHandle.
            DelHandle();
            IsShoot = true;

            // nBall is cleared right after shooting, so HaveBall reports false during flight.
            nBall.Shoot(ShootVec3);
            nBall = null;
            Player._Ins.ShootBall();

            Player._Ins.StartMoveCamera(true);

            PlayShootBallSound();


            // Zeroed only after PlayShootBallSound, which picks its clip from TouchPower.
            GameData.TouchPower = 0f;
            GameData.TocuhAngle = 0f;
            Invoke("ResetGame", 0.05f);




        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag == "Ball")
        {


            // While IsShoot is set the ball just launched from this net is not caught again.
            if (!IsShoot)
            {
                Player._Ins.StartMoveCamera(false);
                Gold.SetActive(false);

                    nBall = other.transform.GetComponent<Ball>();
                    nBall.transform.parent = nBallRoom;
                    nBall.transform.localPosition = Vector3.zero;
                    nBall.Dunk();

                    // Stops tweens on the net, such as the 0.25 s return rotation after a
                    // cancelled pull.
                    transform.DOKill();




                    GameSoundManager._Ins.PlaySound("ev_collision_net_0");
                // Sound, upright reset and effects run only when BuildBasketNet returns true for
                // this net.
                if (Player._Ins.BuildBasketNet(transform))
                {
                    PlayInBasketSound();
                    transform.localRotation = Quaternion.Euler(Vector3.zero);
                    if (GameData.Perfect > 0)
                    {
                        // Deactivating first restarts the effect if it is still active from an
                        // earlier catch.
                        PerfectEffect.SetActive(false);
                        PerfectEffect.SetActive(true);
                    }
                    else
                    {
                        FitEffect.SetActive(false);
                        FitEffect.SetActive(true);
                    }
                    if (GameData.Perfect > 3)
                    {
                        UI_Manager._Ins.Twinkle();
                        GameSoundManager._Ins.HandVibrate();
                    }




                    FasheAni.gameObject.SetActive(false);
                }




                m_ObjAni.enabled = true;
                m_ObjAni.Play("InNet", -1, 0);
                m_ObjAni.Update(0f);
                m_ObjAni.speed = 1f;

                // Input returns 0.1 s after the catch, once the InNet animation has started.
                Invoke("AddHandle", 0.1f);






            }
        }
    }

    void PlayInBasketSound()
    {
        // Perfect 0 plays the simple clip; otherwise the count is capped at 10, so Perfect 3 plays
        // ev_score_perfect_3 and Perfect 14 plays ev_score_perfect_10.
        int ID = GameData.Perfect;

        if (ID == 0)
        {
            GameSoundManager._Ins.PlaySound("ev_score_simple");
        }
        else
        {
            if (ID > 10)
                ID = 10;
            GameSoundManager._Ins.PlaySound("ev_score_perfect_" + ID);
        }
    }

    void PlayShootBallSound()
    {
        int totalP = GameData.Perfect;
        // Perfect 3 gives fireball clip 1, 4 gives 2, 5 or more gives 3; below that the clip
        // follows TouchPower: above 0.8 high, above 0.5 mid, else low.
        if (totalP > 4)
        {
            GameSoundManager._Ins.PlaySound("ev_fireball_release_3");
        }
        else if (totalP > 3)
        {
            GameSoundManager._Ins.PlaySound("ev_fireball_release_2");
        }
        else if (totalP > 2)
        {
            GameSoundManager._Ins.PlaySound("ev_fireball_release_1");
        }
        else
        {
            float tipP = GameData.TouchPower;

            if (tipP > 0.8f)
            {
                GameSoundManager._Ins.PlaySound("ev_release_high");
            }
            else if (tipP > 0.5f)
            {
                GameSoundManager._Ins.PlaySound("ev_release_mid");
            }
            else
            {
                GameSoundManager._Ins.PlaySound("ev_release_low");
            }
        }
    }

    public bool HaveBall()
    {
        if (nBall != null)
            return true;
        else
            return false;
    }


}
