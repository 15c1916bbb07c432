/*
 * Fades a CanvasGroup in and out through a four-state machine that Update advances each frame.
 * Show and Hide only switch the state, toggle interactability and drive the optional Slidable,
 * while Update moves alpha by deltaTime divided by showTime or hideTime. State is read lazily from
 * the group's alpha and the object's active flag on the first Show or Hide call. With autoHide
 * set, reaching Shown starts a timer that calls Hide once autoHideTime has passed. A finished
 * fade-out deactivates the object, which stops Update until Show activates it again.
 */
using UnityEngine;

public class Hideable : MonoBehaviour
{
    private enum State
    {
        Showing,
        Shown,
        Hiding,
        Hidden,
    }

    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private bool autoHide;
    [SerializeField]
    private float showTime = 1.0f;
    [SerializeField]
    private float hideTime = 1.0f;
    [SerializeField]
    private float autoHideTime = 1.0f;
    private float autoHideTimer;
    [SerializeField]
    private Slidable slide;
    /// <summary>
    /// Captured once in Init, so Show and Hide toggle interactable only on groups that started
    /// interactable.
    /// </summary>
    private bool interactableByDefault;
    private bool initialized;
    /// <summary>
    /// Until Show or Hide first runs Init, this default keeps Update idle even if the group is
    /// already visible.
    /// </summary>
    private State currentState = State.Hidden;

    private void Init()
    {
        interactableByDefault = canvasGroup.interactable;
        // Alpha 0 means hidden. A visible alpha on an inactive object is forced to 0. Alpha 1
        // means shown, and any value in between resumes the fade-in from there.
        if (canvasGroup.alpha == 0f)
        {
            currentState = State.Hidden;
        }
        else
        {
            if (!gameObject.activeSelf)
            {
                canvasGroup.alpha = 0f;
                currentState = State.Hidden;
            }
            else
            {
                if (canvasGroup.alpha == 1f)
                {
                    currentState = State.Shown;
                }
                else
                {
                    currentState = State.Showing;
                }
            }
        }
        
        if(autoHide)
        {
            autoHideTimer = 0f;
        }
        initialized = true;
    }

    void Update()
    {
        switch (currentState)
        {
            case State.Hidden:
                return;

            case State.Shown:
                if(autoHide)
                {
                    autoHideTimer += Time.deltaTime;
                    if (autoHideTimer >= autoHideTime)
                    {
                        Hide();
                    }
                }
                break;

            case State.Showing:
                // Example: showTime 0.5 and deltaTime 0.02 add 0.04 per frame, so a fade from 0
                // takes about 25 frames.
                canvasGroup.alpha += Time.deltaTime / showTime;
                if (canvasGroup.alpha >= 1.0f)
                {
                    currentState = State.Shown;
                    
                    if (autoHide)
                    {
                        // The timer restarts here, so the auto-hide delay counts from full
                        // visibility and not from the Show call.
                        autoHideTimer = 0f;
                    }
                }
                break;

            case State.Hiding:
                canvasGroup.alpha -= Time.deltaTime / hideTime;
                if (canvasGroup.alpha <= 0.0f)
                {
                    // An inactive object gets no Update calls, so Hidden is reached and the object
                    // then stays idle until Show.
                    gameObject.SetActive(false);
                    currentState = State.Hidden;
                }
                break;
        }
    }

    public void Hide()
    {
        if (!initialized)
        {
            Init();
        }

        if (currentState == State.Hidden)
        {
            return;
        }

        // The slide-out is skipped when the Slidable reports AutoSlideOut.
        if (slide != null && !slide.AutoSlideOut)
        {
            slide.SlideOut(null);
        }

        // Calling this mid fade-in reverses the fade from the current alpha.
        currentState = State.Hiding;
        if (interactableByDefault)
        {
            // Input is cut as soon as the fade-out starts, so the fading panel can't be clicked.
            canvasGroup.interactable = false;
        }
    }

    public void Show()
    {
        if (!initialized)
        {
            Init();
        }

        if (currentState == State.Shown)
        {
            return;
        }

        if (slide != null)
        {
            slide.SlideIn(null);
        }

        // Activation must come before the fade, because Update only runs on an active object.
        gameObject.SetActive(true);

        if (interactableByDefault)
        {
            canvasGroup.interactable = true;
        }

        currentState = State.Showing;
    }

    public float GetAutoHideTime()
    {
        return autoHideTime;
    }
}
