using System;

/// <summary>
/// Names the CSV column that CsvImporter reads into the field it marks (case-sensitive).
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class ColumnMappingAttribute : Attribute
{
    public string m_strName;                    //列名

    public ColumnMappingAttribute(string name)
    {
        m_strName = name;
    }
}
