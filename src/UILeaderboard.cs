/*
 * Shows leaderboard entries in a fixed set of rows, keeping only entries whose score divided by
 * 100000 equals DateTime.DayCode. Fill replaces all rows. Insert adds or updates a single entry.
 */
using UnityEngine;

public class UILeaderboard : MonoBehaviour
{
    [SerializeField]
    private UILeaderboardElement[] elements;
    [SerializeField]
    private GameObject loadingIndicator;

    /// <summary>
    /// A null array leaves the rows unchanged; otherwise every row is cleared first.
    /// </summary>
    public void Fill(LeaderboardEntryData[] entries)
    {
        if (entries != null)
        {
            Clear();

            // fill applicable entries
            for (int entryIndex = 0, elementIndex = 0; entryIndex < entries.Length && elementIndex < elements.Length; entryIndex++)
            {
                // Example: score 1234500042 gives 12345 here, and the row later shows the
                // remaining 42.
                var entryDayCode = entries[entryIndex].score / 100000; // first 5 digits - day code
                if (entryDayCode == DateTime.DayCode)
                {
                    // The rank is the row position (1, 2, ...), not entry.rank, so entries from
                    // other day codes don't leave gaps. The loop stops when the rows run out.
                    elements[elementIndex].Init(elementIndex + 1, entries[entryIndex].name, entries[entryIndex].score, entries[entryIndex].isPlayer);
                    elementIndex++;
                }
            }
        }
    }

    private void Clear()
    {
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].Clear();
        }
    }

    public void Insert(LeaderboardEntryData entry)
    {
        var entryDayCode = entry.score / 100000; // first 5 digits - day code
        if (entryDayCode == DateTime.DayCode)
        {
            for (int i = 0; i < elements.Length; i++)
            {
                // A row with the same name is overwritten in place, so the player's entry doesn't
                // appear twice; otherwise the first empty row is used.
                if (elements[i].IsEmpty || elements[i].Name == entry.name)
                {
                    elements[i].Init(i + 1, entry.name, entry.score, entry.isPlayer);
                    return;
                }
            }

            // When every row holds someone else, the last row is replaced and shows the entry's
            // own rank.
            elements[elements.Length - 1].Init(entry.rank, entry.name, entry.score, entry.isPlayer);
        }
    }

    public void ShowLoadingIndicator()
    {
        loadingIndicator.SetActive(true);
    }

    public void HideLoadingIndicator()
    {
        loadingIndicator.SetActive(false);
    }
}
