/// <summary>
/// Contract for objects that save their state to a string and load it back.
/// </summary>
public interface ISavable
{
    string Save();
    void Load(string serializedData);
}
