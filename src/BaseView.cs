using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 此类为基类，搭建框架用的，请勿在此类添加新方法。
/// </summary>
public class BaseView : MonoBehaviour {
    
    /// <summary>
    /// Makes OnBulid run once per instance, on the first OnEnter.
    /// </summary>
    bool IsBuild = false;

    /// <summary>
    /// new method在多层次继承时，为防止误继承，调用父类的OnBuild方法。
    /// virtual method否则使用virtual 方法，防止父类未声明时，子类复写方法错误。
    /// </summary>
    public virtual void OnBulid() {

    }
    /// <summary>
    /// new method在多层次继承时，为防止误继承，调用父类的OnEnter方法。
    /// virtual method否则使用virtual 方法，防止父类未声明时，子类复写方法错误。
    /// </summary>
    public virtual void OnEnter(Callback call =null) {
        if (!IsBuild) {
            IsBuild = true;
            // Runs before the object is activated, so it may still be inactive here.
            OnBulid();
        }
        gameObject.SetActive(true);
    }
    /// <summary>
    /// new method在多层次继承时，为防止误继承，调用父类的OnExit方法。
    /// virtual method否则使用virtual 方法，防止父类未声明时，子类复写方法错误。
    /// </summary>
    public virtual void OnExit() {
        // Only hides the object, so the built flag and state remain for the next OnEnter.
        gameObject.SetActive(false);
    }
    /// <summary>
    /// new method在多层次继承时，为防止误继承，调用父类的OnPause方法。
    /// virtual method否则使用virtual 方法，防止父类未声明时，子类复写方法错误。
    /// </summary>
    public virtual void OnPause() {
       
    }
    /// <summary>
    /// new method在多层次继承时，为防止误继承，调用父类的OnResume方法。
    /// virtual method否则使用virtual 方法，防止父类未声明时，子类复写方法错误。
    /// </summary>
    public virtual void OnResume() {

    }

    
    /// <summary>
    /// new method在多层次继承时，为防止误继承，调用父类的OnReInit方法。
    /// virtual method否则使用virtual 方法，防止父类未声明时，子类复写方法错误。
    /// </summary>
    public virtual void OnReInit() {
        
    }

    /// <summary>
    /// 摧毁自身窗口
    /// </summary>
    public void DestroySelf() {
        // Destroys the whole window object, not just this component.
        Destroy(this.gameObject);
    }
}
