/*
 * Base for UI panels whose visibility is the active state of their object. When configured,
 * enabling the panel pauses game time and locks camera controls, each keyed by this panel, and
 * disabling releases them. Show and Hide simply toggle the object, so they trigger these hooks.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel : MonoBehaviour
{  
    [SerializeField]
    private bool pauseGame;
    [SerializeField]
    private bool lockControls;

    private RectTransform m_rectTransform;

    public RectTransform RectTransform
    {
        get
        {
            if (m_rectTransform == null)
            {
                // Looked up once and cached for later calls.
                m_rectTransform = GetComponent<RectTransform>();
            }
            return m_rectTransform;
        }
    }

    protected virtual void OnEnable()
    {
        if (pauseGame)
        {
            GameTime.Pause(this);
        }
        if (lockControls)
        {
            Game.Instance.camControls.Lock(this);
        }             
    }

    protected virtual void OnDisable()
    {
        if (pauseGame)
        {
            GameTime.UnPause(this);
        }
        // Game.Instance may already be gone during teardown, so the unlock is skipped then.
        if (lockControls && Game.Instance != null)
        {
            Game.Instance.camControls.Unlock(this);
        }
    }

    public virtual void Show()
    {
        SetVisible(true);
    }

    public virtual void Hide()
    {
        SetVisible(false);
    }

    private void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }
}
