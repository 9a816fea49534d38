/*
 * Draws one node of the research tree and forwards its clicks. Redraw reads the node's research
 * record and picks one of three looks: unlocked, unlockable (not unlocked but CanUnlock is true),
 * or locked. The record is fetched from Game.Instance.researches on first use and then cached.
 * Each click raises onPointerClick with this node's researchType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResearchButton : MonoBehaviour
{
    public ResearchType researchType;
    [SerializeField]
    private MultiImageButton button;
    [SerializeField]
    private Image circle;
    [SerializeField]
    private Image glow;
    [SerializeField]
    private Sprite defaultIcon;
    [SerializeField]
    private Color defaultColor;
    [SerializeField]
    private Sprite researchedIcon;
    public Image icon;
    [SerializeField]
    private Color researchedColor;
    [SerializeField]
    private List<Image> outputLinks = new List<Image>();

    /// <summary>
    /// Cache filled on first read of ResearchData; researchType must be set before then, because
    /// later changes to it don't refetch the record.
    /// </summary>
    private ResearchData m_researchData;

    public event Action<ResearchType> onPointerClick;

    private ResearchData ResearchData
    {
        get
        {
            if (m_researchData == null)
            {
                m_researchData = Game.Instance.researches.GetResearch(researchType);
            }
            return m_researchData;
        }
    }

    public void Redraw()
    {
        if (ResearchData.isUnlocked)
        {
            circle.sprite = researchedIcon;
            glow.gameObject.SetActive(false);

            button.SetColor(researchedColor);
            SetLinksColor(researchedColor);
        }
        else
        {
            // An unlockable node already gets the researched colour and the glow, but its outgoing
            // links keep the default colour until the research is actually unlocked.
            bool available = Game.Instance.researches.CanUnlock(ResearchData);

            circle.sprite = defaultIcon;
            glow.gameObject.SetActive(available);

            button.SetColor(available ? researchedColor : defaultColor);
            SetLinksColor(defaultColor);
        }
    }

    private void SetLinksColor(Color color)
    {
        for (int i = 0; i < outputLinks.Count; i++)
        {
            outputLinks[i].color = color;
        }
    }

    private void OnEnable()
    {
        button.onClick.AddListener(() => { if (onPointerClick != null) onPointerClick(researchType); });
    }

    private void OnDisable()
    {
        // Removes every onClick listener on the button, so the one added on each enable never
        // stacks into duplicates.
        button.onClick.RemoveAllListeners();
    }
}
