/*
 * Reads monster unlock data: a result short, then a counted list of monster id and kill pairs,
 * then a counted list of scene id and monster index pairs. Each count is sent as a short.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleMonsterInfo
{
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
		
    public short bResult;
    
    public int MonsterLength;
    public int SceneLength;
    
	public List<MonsterInfo> Monster;
	public List<SceneInfo> Scene;
	
    public RoleMonsterInfo()
    {
        bResult = 0;
    }

    public void Read(Cache cache)
    {
        bResult = cache.ReadShort();
        
        MonsterLength = cache.ReadShort();
        // Both lists are recreated on every read and stay null before the first one.
        Monster = new List<MonsterInfo>();
        for (int i = 0; i < MonsterLength; i++)
        {
			MonsterInfo monster = new MonsterInfo();
			monster.MonsterId = cache.ReadInt();
			monster.Kill = cache.ReadInt();
			
			Monster.Add(monster);
		}
		
        SceneLength = cache.ReadShort();
        Scene = new List<SceneInfo>();
        for (int i = 0; i < SceneLength; i++)
        {
			SceneInfo scene = new SceneInfo();
	        scene.SceneId = cache.ReadInt();
            scene.MonsterIndex = cache.ReadInt();
            
			Scene.Add(scene);
		}
    }
}
