/*
 * Turns mouse or first-finger input into a swipe reading kept in GameData, and raises static
 * start, move, end and escape events. While OpenTouch is true, Update calls Check every frame:
 * TouchBegin records the start point and resets the GameData values, TouchIng smooths the current
 * point, MoveTouch turns the offset from the start into power, direction and angle, and TouchEnd
 * clears the points. All position state is static, so every instance shares it. The Escape key is
 * checked even while OpenTouch is false.
 */
using UnityEngine;

public class GameTouch : MonoBehaviour
{
    
   // 鼠标或者手指按下的位置  
    private static Vector3 startFingerPos = Vector3.zero;

    /// <summary>
    /// Holds the previous smoothed point; each move lerps from here toward the pointer and stores
    /// the result back.
    /// </summary>
    private static Vector3 EndPosStart = Vector3.zero;
    //  滑动多少距离发力最大  
    [SerializeField]
    public static float ForceMoment = 300;

    public float InputTime;
 
    // 鼠标或者手指抬起的位置  
    private static Vector3 EndFingerPos = Vector3.zero;


    //开关
    public static bool OpenTouch=true;
  
    /// <summary>
    /// Handlers go into plain static delegate fields, and each On_ method null-checks its field
    /// before invoking it.
    /// </summary>
    public delegate void nInputDelegate();
    public static nInputDelegate _InputStartEvent;
    public static nInputDelegate _InputMoveEvent;
    public static nInputDelegate _InputEndEvent;
    public static nInputDelegate _InputEscapeEvent;

    void Start()
    {
    
    }
    void Update()
    {
        if (OpenTouch)
        {
            Check();
        }
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            On_InputEscapeEvent();
        }
        if (Input.GetKeyDown(KeyCode.Menu))
        {
               
        }
    }
    private  void Check()
    {
        // All three checks run in the same frame, so a mouse press and release within one frame
        // raise both the start and end events.
        if (TouchBegin()) // 开始触摸  
        {
          
           On_InputStartEvent();
        }
        if (TouchIng())
        {
            MoveTouch();
           
        }
        if (TouchEnd()) // 触摸结束  
        {
           On_InputEndEvent();
            }
    }

    // 是否开始点击  
    public static bool TouchBegin()
    {
        // The mouse is checked first; touch is read only when the mouse button was not pressed
        // this frame.
        if (Input.GetMouseButtonDown(0))
        {
                startFingerPos = Input.mousePosition;
                EndPosStart= Input.mousePosition;
                EndFingerPos = Vector3.zero;
            GameData.TouchPower = 0;
            GameData.TocuhAngle = 0;
            GameData.TouchVector = Vector3.zero;
            return true;
        }
        else if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                startFingerPos = Input.GetTouch(0).position;
                EndPosStart =  Input.GetTouch(0).position;
                EndFingerPos = Vector3.zero;
                GameData.TouchPower = 0;
                GameData.TocuhAngle = 0;
                GameData.TouchVector = Vector3.zero;
                return true;
            }
        }
        return false;
    }
    //设备是否按下  
    public static bool TouchEnd()
    {
        // Only the points are cleared here; TouchPower, TocuhAngle and TouchVector keep their last
        // values for the end handlers.
        if (Input.GetMouseButtonUp(0))
        {
                startFingerPos = Vector3.zero;
                EndFingerPos = Vector3.zero;
            return true;
        }
        else if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                startFingerPos = Vector3.zero;
                EndFingerPos = Vector3.zero;
                return true;
            }
        }
        return false;
    }


    public static bool TouchIng()
    {
        if (Input.GetMouseButton(0))
        {
                // Moving 30 percent of the way toward the pointer each frame smooths the reading:
                // from x 100 toward 200 gives 130, then 151.
                EndFingerPos = Vector3.Lerp(EndPosStart, Input.mousePosition, 0.3f);
            EndPosStart = EndFingerPos;
            
            return true;
        }
        else if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
              
                    EndFingerPos =Vector3.Lerp(EndPosStart, Input.GetTouch(0).position, 0.3f);
                EndPosStart = EndFingerPos;
                return true;
            }
        }
        return false;
    }


    static void MoveTouch()
    {
        


        //计算初始点到开始点的距离
        if (Vector3.Distance(startFingerPos, EndFingerPos) < 30)
        {
            return;
        }

        //计算力度百分比 （1 就是最牛逼的了）
        GameData.TouchPower = Mathf.Abs(startFingerPos.y - EndFingerPos.y) / ForceMoment;
        if (GameData.TouchPower>1)
        {
            GameData.TouchPower = 1;
        }
      
        GameData.TouchVector = (EndFingerPos - startFingerPos).normalized;
        // Takes the angle from straight up to the swipe, wrapped into -π to π; after adding π, up
        // reads 180 degrees, left 90, right 270 and straight down 360.
        float new_angle = Mathf.Atan2(Vector3.up.y, Vector3.up.x) - Mathf.Atan2(GameData.TouchVector.y, GameData.TouchVector.x);
        if (new_angle > Mathf.PI)
        {
            new_angle -= Mathf.PI * 2;
        }
        else if (new_angle < -Mathf.PI)
        {
            new_angle += Mathf.PI * 2;
        }
        GameData.TocuhAngle = (new_angle + Mathf.PI) * Mathf.Rad2Deg;
        // Between 70 and 290 degrees, which covers up, left and right, the swipe gets no power and
        // the Player's ErrorTouch is shown; only swipes within 70 degrees of straight down keep
        // their power.
        if (GameData.TocuhAngle > 70 && GameData.TocuhAngle < 290)
        {
            GameData.TouchPower = 0;
            Player._Ins.ErrorTouch.SetActive(true);
        }
        else
        {
            Player._Ins.ErrorTouch.SetActive(false);
        }
        // The move event fires after GameData is updated, so its handlers read the new values.
        On_InputMoveEvent();
  
    }

    static void On_InputStartEvent()
    { 
       if (_InputStartEvent != null)
       {
           _InputStartEvent();
       } 
    }

    static void  On_InputMoveEvent()
    {
        if (_InputMoveEvent != null)
        {
            _InputMoveEvent();
        }
    }

    static  void  On_InputEndEvent()
    {
        if (_InputEndEvent != null)
        {
            _InputEndEvent();
        }

    }
    static  void On_InputEscapeEvent()
    {
        if (_InputEscapeEvent != null)
        {
            _InputEscapeEvent();
        }

    }
}
