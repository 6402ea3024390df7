/*
 * Maps keyboard keys to button delegates that other code assigns: A and S report held and released
 * left and right buttons, Q confirms, Z and X request moves 2 and 3, and 1 means back. Awake
 * publishes the instance through _ins. Whenever IsInput is true, the left-down delegate also fires
 * every frame.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    //单例
    public static InputManager _ins;
  
    // 四个点按钮的 按下 和释放 回调
    public delegate void nButtonDownDelegate();
    public nButtonDownDelegate _ButtonLeftDown;
    public nButtonDownDelegate _ButtonRightDown;
    public delegate void nButtonDelegate();
    public nButtonDelegate _ButtonLeft;
    public nButtonDelegate _ButtonRight;
    public nButtonDelegate _Button_OK;
    public delegate void nDelDelegate();
    public nDelDelegate _BUtton_Back;
    public nDelDelegate _BUtton_QCBack;
    public delegate void nMoveDelegate(int moveID);
    public nMoveDelegate _Button_Move;
    //是否输入
    bool IsInput;
    private void Awake()
    {
        _ins = this;
    }

    void Start()
    {
    }
    void Update()
    {
       KeyboardInput();
        if (IsInput)
        {
            On_ButtonLeftDown();
        }
    }
    //获取键盘操作
    void KeyboardInput()
    {

        // GetKey is true on every frame the key is held, so the down delegates fire once per
        // frame, not once per press.
        if (Input.GetKey(KeyCode.A))
        {
            On_ButtonLeftDown();
        }
        if (Input.GetKeyUp(KeyCode.A))
        {
            On_ButtonLeft();
        }

        if (Input.GetKey(KeyCode.S))
        {
            On_ButtonRightDown();
        }
        if (Input.GetKeyUp(KeyCode.S))
        {
            On_ButtonRight();
        }
        if (Input.GetKeyDown(KeyCode.Q))
        {
            On_Button_OK();
        }

        if (Input.GetKeyDown(KeyCode.Z))
        {
            // The move ids 2 and 3 are passed to the move delegate unchanged.
            On_Button_Move(2);
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            On_Button_Move(3);
        }
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            On_Button_Back();
        }
      
    }
    //调用左键按下事件
    public void On_ButtonLeftDown()
    {
        if (_ButtonLeftDown != null)
        {
            _ButtonLeftDown();
        }
    }
    //调用右键按下事件
    void On_ButtonRightDown()
    {
        if (_ButtonRightDown != null)
        {
            _ButtonRightDown();
        }
    }
    //调用左键松开的事件
    public void On_ButtonLeft()
    {
        // While an OK handler is assigned, the left and right release delegates are not called.
        if (_ButtonLeft != null&&_Button_OK==null)
        {
            _ButtonLeft();
        }
    }
    //调用右键松开的事件
    void On_ButtonRight()
    {
        if (_ButtonRight != null&& _Button_OK == null)
        {
            _ButtonRight();
        }
    }
    //调用确认键事件
    void On_Button_OK()
    {
        if (_Button_OK != null)
        {
            _Button_OK();
        }
    }
    //调用返回事件
    void On_Button_Back()
    {
        // When a QC back handler is set, it takes priority and the plain back handler is skipped.
        if (_BUtton_Back != null && _BUtton_QCBack == null)
        {
            _BUtton_Back();
        }
        if (_BUtton_QCBack != null)
        {
            _BUtton_QCBack();
        }
    }
    //触发移动方法
    void On_Button_Move(int moveID)
    {
        if (_Button_Move != null)
        {
            _Button_Move(moveID);
        }
    }
   
}
