using System.Text;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class DataTests
{
	[Fact]
	public void CsvRowsBecomeTemplateRowsFieldByField()
	{
		// A byte-order mark, CRLF, a blank line, an empty cell, a column the template lacks (extra) and a
		// template column the CSV lacks (sceneName).
		BaseSceneTemplate[] rows = CsvImporter.Parser<BaseSceneTemplate>(Encoding.UTF8.GetBytes("\uFEFFid,name,extra,type,music\r\n7,Camp,x,3,\r\n\n8,,y,,m\n"));
		Assert.Equal(2, rows.Length);
		Assert.Equal((7, "Camp", 3, ""), (rows[0].m_nId, rows[0].m_strName, rows[0].m_type, rows[0].m_strMusic));
		Assert.Equal((8, "", 0, "m"), (rows[1].m_nId, rows[1].m_strName, rows[1].m_type, rows[1].m_strMusic));
		Assert.Null(rows[0].m_sceneName);
	}

	[Fact]
	public void DataBaseSkipsADuplicateIdAndKeepsTheFirstRow()
	{
		Player.Reset();
		GameObject asset = (GameObject)Resources.Load("Windows/SceneRoot");
		DataBase prefab = asset.GetComponent<DataBase>();
		prefab.sceneAsset = new TextAsset("id,name\n1,First\n1,Second\n2,Other\n");
		DataBase db = ((GameObject)Object.Instantiate(asset)).GetComponent<DataBase>();
		Player.Reset();
		Assert.Equal(2, db.scene.Count);
		Assert.Equal("First", db.scene[1].m_strName);
	}
}
