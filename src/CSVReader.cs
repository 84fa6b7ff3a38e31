/*
 * Loads a CSV text asset from Resources into rows of cells, dropping comment lines and cells, and
 * returns a cell by row and column as a string, bool or int.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CSVReader
{
    public const char SPLIT_CHAR = ',';
    private string commentString = "//";

    private List<List<string>> data = new List<List<string>>();
    public int MaxLine = 0;

    private TextAsset csv;

    public CSVReader(string comment = "//")
    {
        this.csv = null;

        this.data = new List<List<string>>(10);
        this.commentString = comment;
    }

    private TextReader CreateTextReader(string fileName)
    {
        this.csv = Resources.Load<TextAsset>(fileName);
        return new StringReader(csv.text);
    }

    public bool Load(string fileName)
    {
        this.MaxLine = 0;
        this.data.Clear();
        TextReader reader = this.CreateTextReader(fileName);

        int idx = 0;
        string readLine = string.Empty;

        while ((readLine = reader.ReadLine()) != null)
        {
            // A line containing the comment marker anywhere is dropped whole and takes no row
            // index.
            if (readLine.Contains(this.commentString))
            {
                continue;
            }
            else
            {
                string[] splitLine = readLine.Split(SPLIT_CHAR);
                this.data.Add(new List<string>());

                foreach (var splitData in splitLine)
                {
                    // Empty cells and cells containing the marker are dropped, shifting later
                    // columns left: a,,b gives two cells, so column 1 is b. A blank line still
                    // adds an empty row and counts in MaxLine.
                    if (splitData.Contains(this.commentString)
                        || splitData == string.Empty)
                    {
                        continue;
                    }
                    this.data[idx].Add(splitData);
                }
                idx++;
                this.MaxLine++;
            }
        }
        Resources.UnloadAsset(this.csv);
        this.csv = null;
        Resources.UnloadUnusedAssets();
        return true;
    }

    public string GetString(int row, int col)
    {
        return this.data[row][col];
    }

    public bool GetBool(int row, int col)
    {
        return bool.Parse(this.GetString(row, col));
    }

    public int GetInt(int row, int col)
    {
        return int.Parse(this.GetString(row, col));
    }
}
