/*
 * Reads a map description XML from Unity Resources and flattens it into a Hashtable: one nested
 * table per Detail node, keyed by its Index attribute, plus the Size node's name, dimensions, view
 * size and two birth points, all kept as strings.
 */
using System;
using System.Collections;
using System.Xml;
using UnityEngine;

public class XmlAnalysisController {
	public static string path = "MapXml/";//mapXml的在Resource中的目录
	
	public XmlAnalysisController () {
	}
	
	public Hashtable AnalysXml(int mapIndex){
		switch (Application.platform) {
		case RuntimePlatform.Android:
			break;
		case RuntimePlatform.IPhonePlayer:
			break;
		}
		
		XmlDocument xmlDoc = new XmlDocument();
		// A null resolver stops the parser from fetching external entities or DTDs.
		xmlDoc.XmlResolver = null;
		string mapPath = path + "MapSpace_" + mapIndex;
		
		try {
			// Loads "MapXml/MapSpace_<mapIndex>"; only XmlException is caught and just logged, so
			// after a parse error the lookups below run on an empty document.
			TextAsset xmlText = (TextAsset)Resources.Load(mapPath,typeof(TextAsset));
	    	string xmlContent = xmlText.text;    	
	        xmlDoc.LoadXml(xmlContent);
		} catch (XmlException e) {
			Debug.Log (e.ToString());
		}
		
		XmlNodeList xn;
        XmlNode xn_par;
        XmlNode xn_size;
        string Index;
        string Block;
        
        Hashtable data = new Hashtable();
        
        xn = xmlDoc.SelectNodes("//Detail");
        xn_size = xmlDoc.SelectSingleNode("//Size");

        for (int i = 0; i < xn.Count; i++)
        {
        	Hashtable d = new Hashtable();
            xn_par = xn.Item(i);
            Index = xn_par.Attributes["Index"].Value;
            Block = xn_par.Attributes["Block"].Value;
            d.Add("Index",Index);
            d.Add("Block",Block);
            // Hashtable.Add throws ArgumentException on a repeated Index, or one equal to a Size
            // key added below.
            data.Add(Index,d);
        }
        data.Add("MapName", xn_size.Attributes["MapName"].Value);
        data.Add("Horizontal", xn_size.Attributes["Horizontal"].Value);
        data.Add("Vertical", xn_size.Attributes["Vertical"].Value);
        data.Add("ViewHorizontal", xn_size.Attributes["ViewHorizontal"].Value);
        data.Add("ViewVertical", xn_size.Attributes["ViewVertical"].Value);
        data.Add("BirthX1", xn_size.Attributes["BirthX1"].Value);
        data.Add("BirthY1", xn_size.Attributes["BirthY1"].Value);
        data.Add("BirthX2", xn_size.Attributes["BirthX2"].Value);
        data.Add("BirthY2", xn_size.Attributes["BirthY2"].Value);
        return data;
	}
}
