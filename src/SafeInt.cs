using System;
using UnityEngine;

/// <summary>
/// Stores the value offset by a random amount in [-100, 99] chosen at construction; e.g. 50 with
/// offset 7 stores 43.
/// </summary>
[Serializable]
public class SafeInt
{
    [SerializeField] private int value;
    /// <summary>
    /// Serialized with the stored field, so a deserialized value keeps its offset and decrypts to
    /// the original number.
    /// </summary>
    [SerializeField] private int randomPart;

    private void Encrypt(int int32)
    {
        randomPart = UnityEngine.Random.Range(-100, 100);
        this.value = int32 - (randomPart);
    }

    private int Decrypt()
    {
        return value + (randomPart);
    }

    public int ToInt32()
    {
        return Decrypt();
    }

    public SafeInt(Int32 int32)
    {
        Encrypt(int32);
    }

    public static implicit operator SafeInt(int int32)
    {
        return new SafeInt(int32);
    }

    public static explicit operator int(SafeInt safeInt)
    {
        return safeInt.ToInt32();
    }
}
