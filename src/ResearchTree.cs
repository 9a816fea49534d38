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
            // A serialized, non-empty array is used as is. When it is null or empty, children are
            // scanned and cached. Buttons added later are not picked up.
            if (m_researchButtons == null || m_researchButtons.Length == 0)
            {
                m_researchButtons = GetComponentsInChildren<ResearchButton>();
            }
            return m_researchButtons;
        }
    }
}
