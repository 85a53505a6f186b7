/*
 * Serializable table row that maps the propertyc column to one Vector3.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseItemTemplate2
{
	//属性类型
	[ColumnMappingAttribute("propertyc")]
	public Vector3 name;
}
