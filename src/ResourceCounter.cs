/*
 * Shows the count of one configured resource type, set on enable and updated from
 * resources.onChange.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourceCounter : MonoBehaviour
{
    [SerializeField]
    private ResourceType resource;

    [SerializeField]
    private Text text;

	protected virtual void OnEnable()
	{
	    Game.Instance.resources.onChange += UpdateCounterHandler;
        text.text = Game.Instance.resources.Count(resource).ToString();
    }

    protected virtual void OnDisable()
    {
        if (Game.Instance != null)
        {
            Game.Instance.resources.onChange -= UpdateCounterHandler;
        }
    }

    private void UpdateCounterHandler(ResourceType type, int count)
    {
        // onChange reports changes to every resource type, so events for other types are ignored
        // here.
        if (resource == type)
        {
            text.text = count.ToString();
        }
    }
}
