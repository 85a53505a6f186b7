/*
 * Holds a type and a state, read as two shorts in that order from a cache.
 */
using UnityEngine;
using Client;
public class DailyOnNode {
    public short type;
    public short state;
    public void Read(Cache cache) {
        type = cache.ReadShort();
        state = cache.ReadShort();
    }
}
