/*
 * Implements a two-position toggle switch for UI. A click starts the handle moving, and each
 * Update adds or subtracts moveSpeed from value until it reaches 0 or 1. At that point changeState
 * swaps sprites and flips the direction, and OnChange fires. The handle's x position is value
 * times the width computed in Start. With lucency set, pressing dims the background and handle,
 * and releasing restores full opacity.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

[AddComponentMenu("UI/SliderButton", 27)]
public class SliderButton : MonoBehaviour, IPointerDownHandler, IPointerClickHandler,IPointerUpHandler, IDragHandler
{
    public Image BgImg;
    public Image handleImg;
    public Sprite BgHighlightedSprite;
    public Sprite BgPressedSprite;
    public Sprite handleHighlightedSprite;
    public Sprite handlePressedSprite;
    public RectTransform handleParent;
    public RectTransform handle;

    /// <summary>
    /// Sum of this object's width and handleParent's width; stays 0 when handleParent is null,
    /// which pins the handle at x 0.
    /// </summary>
    float handleParentWidth;
    bool isMove;
    float handlePosX, handlePosY;
    [Range(0, 1)]
    public float value;
    [Range(0, 1)]
    public float moveSpeed=0.1f;
    public bool lucency = false;
    public UnityEvent OnChange = new UnityEvent();

    /// <summary>
    /// Starts as left, so the first click moves value upward toward 1.
    /// </summary>
    private handlerState nowState;
    
    Color color = new Color(1, 1, 1);

    private enum handlerState
    {
        left,
        right
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        OnClick();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (lucency)
        {
            color.a = 0.9f;
            BgImg.color = color;
            color.a = 0.95f;
            handleImg.color = color;
        }
    }
    
    public void OnPointerUp(PointerEventData eventData)
    {
        if (lucency)
        {
            color.a = 1f;
            BgImg.color = color;
            handleImg.color = color;
        }
    }

    void Start()
    {
        isMove = false;
        if (handleParent != null)
        {
            handleParentWidth = transform.GetComponent<RectTransform>().sizeDelta.x+ handleParent.sizeDelta.x;
        }
        handlePosX = handle.sizeDelta.x;
        handlePosY = handle.sizeDelta.y;
        
    }
    void Update()
    {
        if (isMove)
        {
            StartMove();
        }
        limitValue();
        // Position is set every frame even when idle, so a value changed from outside moves the
        // handle on the next frame.
        handle.anchoredPosition = new Vector2(handleParentWidth * value, 0);
    }

    void limitValue()
    {
        if (isMove)
        {
            // Example: at 0.95 with speed 0.1 value becomes 1.05, is clamped to 1, movement stops,
            // state becomes right and OnChange fires once.
            if (value <= 0 || value >= 1)
            {
                if (value <= 0)
                {
                    value = 0;isMove = false;
                    // The cast turns the clamped value into exactly 0 or 1 for changeState.
                    changeState((int)value);
                }
                else if (value >= 1)
                {
                    value = 1;isMove = false;
                    changeState((int)value);
                }
                OnChange.Invoke();
            }
        }
    }
    void StartMove()
    {
        switch (nowState)
        {
            case handlerState.left:
                value += moveSpeed;
                break;
            case handlerState.right:
                // In the right state the handle travels back toward 0.
                value -= moveSpeed;
                break;
            default:
                break;
        }
    }
    void OnClick()
    {
        // Clicking while already moving keeps the same direction, since direction only changes at
        // the ends.
        isMove = true;
    }
    /// <summary>
    /// Callers can snap the switch with 0 or 1; any other value leaves sprites and direction alone
    /// but is still written to value.
    /// </summary>
    public void changeState(int v)
    {
        switch (v)
        {
            case 1:
                BgImg.sprite = BgPressedSprite;
                handleImg.sprite = handlePressedSprite;
                nowState = handlerState.right;
                break;
            case 0:
                BgImg.sprite = BgHighlightedSprite;
                handleImg.sprite = handleHighlightedSprite;
                nowState = handlerState.left;
                break;
            default:
                break;
        }

        value = v;
    }

    public void OnDrag(PointerEventData eventData)
    {
    }
}
