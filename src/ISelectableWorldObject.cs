/// <summary>
/// Contract for world objects that are told when they are selected or deselected.
/// </summary>
public interface ISelectableWorldObject
{
    void OnWorldSelect();
    void OnWorldDeselect();
}
