/*
 * Checks that map 1 loads into one Hashtable of cell sub-tables keyed by number, plus the map's
 * name, size and birth values. It also checks that a missing map index throws.
 */
using System;
using System.Collections;
using Xunit;

// XmlAnalysisController reads Resources/MapXml/MapSpace_<n>.xml into one table.
[Collection("engine")]
public class MapXmlTests
{
	[Fact]
	public void MapFileGivesOneEntryPerCellAndTheSizeValues()
	{
		UnityEngine.Player.Reset();
		Hashtable map = new XmlAnalysisController().AnalysXml(1);
		Assert.Equal(4 + 9, map.Count);
		Assert.Equal("1", ((Hashtable)map["2"])["Block"]);
		Assert.Equal("3", ((Hashtable)map["3"])["Index"]);
		Assert.Equal(new[] { "Town", "2", "2", "1", "0" },
			new[] { map["MapName"], map["Horizontal"], map["ViewVertical"], map["BirthX2"], map["BirthY2"] });
	}

	[Fact]
	public void MapIndexWithoutAFileThrows()
	{
		UnityEngine.Player.Reset();
		// With no file for index 99, the loader throws a NullReferenceException rather than
		// returning an empty table.
		Assert.Throws<NullReferenceException>(() => new XmlAnalysisController().AnalysXml(99));
	}
}
