/*
 * Keeps the player's count of each resource type, raises events on changes and saves and loads
 * them as JSON. Add, Set, TryToSpend and Load all update one dictionary and report the new total
 * through onChange, while onAddNew and onSpent report only the amount moved. A type that was never
 * added counts as zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

public class PlayerResources : ISavable
{
    private Dictionary<ResourceType, int> resources = new Dictionary<ResourceType, int>();

    public event Action<ResourceType, int> onChange;
    public event Action<ResourceType, int> onAddNew;
    public event Action<ResourceType, int> onSpent;

    /// <summary>
    /// When isReturn is true only onChange fires; onAddNew is skipped.
    /// </summary>
    public void Add(ResourceType type, int count, bool isReturn = false)
    {
        if (resources.ContainsKey(type))
        {
            resources[type] += count;
        }
        else
        {
            resources.Add(type, count);
        }

        if (onChange != null)
        {
            onChange(type, resources[type]);
        }

        if (!isReturn && onAddNew != null)
        {
            onAddNew(type, count);
        }
    }

    public void Set(ResourceType type, int count)
    {
        if (resources.ContainsKey(type))
        {
            resources[type] = count;
        }
        else
        {
            resources.Add(type, count);
        }

        if (onChange != null)
        {
            onChange(type, resources[type]);
        }
    }

    public int Count(ResourceType type)
    {
        return resources.ContainsKey(type) ? resources[type] : 0;
    }

    public bool TryToSpend(ResourceType type, int count)
    {
        // Fails without change when the type is missing or short; e.g. with 30 minerals a spend of
        // 50 returns false, while a spend of 30 leaves 0.
        if (Have(type, count))
        {
            resources[type] -= count;

            // onSpent fires after the total has already been lowered and before onChange.
            if (onSpent != null)
            {
                onSpent(type, count);
            }

            if (onChange != null)
            {
                onChange(type, resources[type]);
            }

            return true;
        }

        return false;
    }

    public bool Have(ResourceType type, int count)
    {
        int resourceCount = 0;
        // A type that was never added fails even for a count of 0 or less, because TryGetValue
        // returns false.
        if (resources.TryGetValue(type, out resourceCount) && resourceCount >= count)
        {
            return true;
        }

        return false;
    }

    public string Save()
    {
        return JsonConvert.SerializeObject(resources, Formatting.Indented);
    }

    public void Load(string serializedData)
    {
        // Zeroes every known type first, so types absent from the saved data end at 0 instead of
        // keeping their old values.
        Reset();

        var savedResources = JsonConvert.DeserializeObject<Dictionary<ResourceType, int>>(serializedData);

        foreach (var resource in savedResources)
        {
            if (resources.ContainsKey(resource.Key))
            {
                resources[resource.Key] = resource.Value;
            }
            else
            {
                resources.Add(resource.Key, resource.Value);
            }

            if (onChange != null)
            {
                onChange(resource.Key, resources[resource.Key]);
            }
        }
    }

    private void Reset()
    {
        // ElementAt starts a fresh enumeration on each call, so assigning values inside the loop
        // does not disturb it; listeners get a 0 for every known type.
        for (var i = 0; i < resources.Keys.Count; i++)
        {
            resources[resources.ElementAt(i).Key] = 0;

            if (onChange != null)
            {
                onChange(resources.ElementAt(i).Key, 0);
            }
        }
    }
}
