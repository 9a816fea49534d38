using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Representation of UI element which contains more than one graphic component.
/// This is useful when it is necessary to change the coloring of all element components at once.
/// </summary>
public class UIMultiGraphics : MonoBehaviour
{
    [SerializeField]
    private Graphic[] m_graphics;

    private Graphic[] Graphics
    {
        get
        {
            // Unless the array is filled in the inspector, all child graphics are found on first
            // use, including nested ones.
            if (m_graphics == null || m_graphics.Length == 0)
            {
                m_graphics = GetComponentsInChildren<Graphic>();
            }

            return m_graphics;
        }
    }

    private RectTransform m_rectTransform;
    public RectTransform RectTransform
    {
        get
        {
            if(m_rectTransform == null)
            {
                m_rectTransform = GetComponent<RectTransform>();
            }

            return m_rectTransform;
        }
    }

    [SerializeField]
    private Color m_color = Color.white;
    public Color Color
    {
        get
        {
            return m_color;
        }

        set
        {
            // The stored colour is the one value all graphics share; changing a single graphic
            // directly drifts from it.
            m_color = value;

            for (int i = 0; i < Graphics.Length; i++)
            {
                Graphics[i].color = m_color;
            }
        }
    }

    public float Alpha
    {
        get { return Color.a; }
        // Setting Alpha rewrites the colour of every graphic, keeping RGB.
        set { Color = new Color(Color.r, Color.g, Color.b, value); }
    }

}
