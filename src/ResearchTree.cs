using UnityEngine;

public class ResearchTree : MonoBehaviour
{
    [SerializeField]
    [HideInInspector]
    private ResearchButton[] m_researchButtons;

    public ResearchButton[] ResearchButtons
    {
        get
        {
            // A serialized, non-empty array is used as is. When it is null, children are scanned
            // once and cached. Buttons added later are not picked up.
            if (m_researchButtons == null)
            {
                m_researchButtons = GetComponentsInChildren<ResearchButton>();
            }
            return m_researchButtons;
        }
    }
}
