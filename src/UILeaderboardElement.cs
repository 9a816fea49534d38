/*
 * One leaderboard row made of rank, name and score labels, with a background colour that
 * highlights the player. An empty name marks the row as empty, which is how UILeaderboard finds
 * free rows; Clear produces that state.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILeaderboardElement : MonoBehaviour
{
    [SerializeField]
    private Text rankLabel;
    [SerializeField]
    private Text nameLabel;
    [SerializeField]
    private Text scoreLabel;
    [SerializeField]
    private Image back;

    [SerializeField]
    private Color normalColor;
    [SerializeField]
    private Color highlightColor;

    public bool IsEmpty
    {
        get { return string.IsNullOrEmpty(Name); }
    }

    public string Name
    {
        get { return nameLabel.text; }
    }

    public void Init(int nRank, string nName, int nScore, bool isPlayer)
    {
        rankLabel.text = nRank.ToString();
        nameLabel.text = nName;
        // Keeps only the last five digits before formatting with GameTime.FormatTime; 1234500042
        // becomes 42.
        scoreLabel.text = GameTime.FormatTime(nScore % 100000); // remove day code
        back.color = isPlayer ? highlightColor : normalColor;
    }

    public void Clear()
    {
        rankLabel.text = string.Empty;
        nameLabel.text = string.Empty;
        scoreLabel.text = string.Empty;
        // Resets the background as well, so a cleared row no longer shows the player highlight.
        back.color = normalColor;
    }

}
