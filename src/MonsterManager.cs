/*
 * Static registries, keyed by id, of the latest kill count per monster and the monster index per
 * scene. The Update methods create or overwrite entries, and the Get methods return null for
 * unknown ids.
 */
using UnityEngine;
using System.Collections.Generic;

public static class MonsterManager
{
    private static readonly Dictionary<int, MonsterInfo> _monsters = new Dictionary<int, MonsterInfo>();
    private static readonly Dictionary<int, SceneInfo> _scenes = new Dictionary<int, SceneInfo>();

    /// <summary>
    /// A repeated id overwrites Kill rather than adding to it: UpdateMonster(7, 3) then
    /// UpdateMonster(7, 5) leaves Kill at 5.
    /// </summary>
    public static void UpdateMonster(int id, int kill)
    {
        MonsterInfo temp1;
        if (!_monsters.TryGetValue(id, out temp1))
        {
            temp1 = new MonsterInfo();
            temp1.MonsterId = id;
            temp1.Kill = kill;
            _monsters.Add(id, temp1);
        }
        else
        {
            temp1.MonsterId = id;
            temp1.Kill = kill;
        }
    }

    public static void UpdateScene(int id, int monster)
    {
        SceneInfo temp;
        if (!_scenes.TryGetValue(id, out temp))
        {
            temp = new SceneInfo();
            temp.SceneId = id;
            temp.MonsterIndex = monster;
            _scenes.Add(id, temp);
        }
        else
        {
            temp.SceneId = id;
            temp.MonsterIndex = monster;
        }
    }

    /// <summary>
    /// The stored object itself is returned, so changing its fields changes the registry entry.
    /// </summary>
    public static MonsterInfo GetMonster(int id)
    {
        MonsterInfo temp;
        if (_monsters.TryGetValue(id, out temp))
        {
            return temp;
        }
        return null;
    }

    public static SceneInfo GetScene(int id)
    {
        SceneInfo temp;
        if (_scenes.TryGetValue(id, out temp))
        {
            return temp;
        }
        return null;
    }
    public sealed class MonsterInfo
    {
        public int MonsterId;
        public int Kill;
    }
    public sealed class SceneInfo
    {
        public int SceneId;
        public int MonsterIndex;
    }
}
