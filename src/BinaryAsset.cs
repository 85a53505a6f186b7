/*
 * ScriptableObject that holds a raw byte array in its Content field.
 */
using UnityEngine;

public sealed class BinaryAsset : ScriptableObject
{
    public byte[] Content;

    public BinaryAsset(byte[] content)
    {
        Content = content;
    }
}
