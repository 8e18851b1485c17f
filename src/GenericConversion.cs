using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

public static class GenericConversion
{
    /// <summary>
    /// The number in value, or 0 when it doesn't convert.
    /// </summary>
    public static short ConvertToInt16(string value)
    {
        short result;
        return short.TryParse(value, out result) ? result : (short)0;
    }

    /// <summary>
    /// The number in value, or 0 when it doesn't convert.
    /// </summary>
    public static int ConvertToInt32(string value)
    {
        int result;
        return int.TryParse(value, out result) ? result : 0;
    }

    /// <summary>
    /// The items as table 0 of a DataSet, a column for each property in order, so that view state
    /// can keep a fetched list for the grid's other pages. No items give an empty table.
    /// </summary>
    public static DataSet ConvertToDataSet<T>(IEnumerable<T> items)
    {
        DataSet dataSet = new DataSet();
        DataTable table = dataSet.Tables.Add();
        PropertyInfo[] properties = typeof(T).GetProperties();
        foreach (PropertyInfo property in properties)
        {
            table.Columns.Add(property.Name, property.PropertyType);
        }
        foreach (T item in items ?? new T[0])
        {
            table.Rows.Add(Array.ConvertAll(properties, property => property.GetValue(item)));
        }
        return dataSet;
    }
}
