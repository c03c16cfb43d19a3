using UnityEngine;

public class Table<T>
{
    private T[,] table;

    public Table(T[,] map)
    {
        this.table = map;
    }

    public T GetValue(int row, int column)
    {
        // Bad input only logs a warning. The access below still runs and throws on it.
        if (table == null || row < 0 || row >= table.GetLength(0) || column < 0 || column >= table.GetLength(1))
        {
            Debug.LogWarning("Table Check failed (Either the request was Out Of Bounds or the map wasn't initialized yet.)");
        }
        return table[row, column];
    }
}
