using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads a UTF-8 CSV table into rows of a template class. The first line names the columns; each
/// field marked [ColumnMapping("name")] takes the cell of that column. Cells are split on ASCII
/// commas with no quoting (lists inside a cell use the full-width '，'). An empty or missing cell
/// gives a string field "" and leaves any other field at its default; unmapped columns are ignored.
/// </summary>
public static class CsvImporter
{
    public static T[] Parser<T>(byte[] bytes) where T : new()
    {
        string text = Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        List<string[]> lines = new List<string[]>();
        foreach (string line in text.Split('\n'))
        {
            if (line.Trim().Length > 0)
                lines.Add(line.TrimEnd('\r').Split(','));
        }
        List<T> rows = new List<T>();
        if (lines.Count == 0)
            return rows.ToArray();

        // Column index of every mapped field; a column the header lacks is logged once and skipped.
        List<KeyValuePair<FieldInfo, int>> columns = new List<KeyValuePair<FieldInfo, int>>();
        List<string> header = new List<string>();
        foreach (string name in lines[0])
            header.Add(name.Trim());
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            ColumnMappingAttribute mapping = (ColumnMappingAttribute)Attribute.GetCustomAttribute(field, typeof(ColumnMappingAttribute));
            if (mapping == null)
                continue;
            int index = header.IndexOf(mapping.m_strName);
            if (index < 0)
                Debug.LogWarning("CsvImporter: " + typeof(T).Name + " has no column " + mapping.m_strName);
            else
                columns.Add(new KeyValuePair<FieldInfo, int>(field, index));
        }

        for (int i = 1; i < lines.Count; i++)
        {
            T row = new T();
            foreach (KeyValuePair<FieldInfo, int> column in columns)
            {
                string cell = column.Value < lines[i].Length ? lines[i][column.Value].Trim() : string.Empty;
                if (cell.Length > 0 || column.Key.FieldType == typeof(string))
                    column.Key.SetValue(row, ToValue(cell, column.Key.FieldType));
            }
            rows.Add(row);
        }
        return rows.ToArray();
    }

    //单元格转为字段类型; Vector3 写作 "x，y，z"
    private static object ToValue(string cell, Type type)
    {
        if (type == typeof(string))
            return cell;
        if (type == typeof(Vector3))
        {
            string[] xyz = cell.Trim('[', ']', '(', ')').Split('，');
            return new Vector3(float.Parse(xyz[0], CultureInfo.InvariantCulture),
                float.Parse(xyz[1], CultureInfo.InvariantCulture), float.Parse(xyz[2], CultureInfo.InvariantCulture));
        }
        if (type.IsEnum)
            return Enum.Parse(type, cell);
        return Convert.ChangeType(cell, type, CultureInfo.InvariantCulture);
    }
}
