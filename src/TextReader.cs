/*
 * Loads a CSV text asset from Resources and splits it either into a full row-by-column table or
 * into one chosen column per line. Both overloads split lines on the platform newline, split
 * fields with the shared pattern, and strip every double quote.
 */
using UnityEngine;

public class TextReader {

    /// <summary>
    /// Matches a comma only when an even number of quotes follows it, which means the comma is
    /// outside a quoted field. Example: a,"b,c",d splits into a, "b,c" and d, which become a, b,c
    /// and d once the quotes are removed.
    /// </summary>
    private static string pattern 
        = ",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))";

    public static string[,] LoadCSV(string sFilePath)
    {
        TextAsset txt = (TextAsset)Resources.Load(sFilePath, 
                             typeof(TextAsset));
        string text = txt.ToString();

        string[] lines = text.Split(new string[] {System.Environment.NewLine}, System.StringSplitOptions.None);

        System.Text.RegularExpressions.Regex CSVParser = new System.Text.RegularExpressions.Regex(TextReader.pattern);

        string[,] values = null;

        for (int i = 0 ; i < lines.Length ; i++)
        {
            string[] fields = CSVParser.Split(lines[i]);

            // The table width is fixed by the first line's field count. A later line with more
            // fields throws an index exception, and a shorter line leaves null cells.
            if (i == 0) { values = new string[lines.Length, fields.Length]; }
            for (int f = 0 ; f < fields.Length ; f++)
            {
                values[i,f] = fields[f].Replace("\"", string.Empty);
            }
        }
        return values;
    }

    public static string[] LoadCSV(string sFilePath, int language)
    {
        TextAsset txt = (TextAsset)Resources.Load(sFilePath,
                             typeof(TextAsset));
        string text = txt.ToString();

        string[] lines = text.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.None);

        System.Text.RegularExpressions.Regex CSVParser = new System.Text.RegularExpressions.Regex(TextReader.pattern);

        string[] values = new string[lines.Length];

        for (int i = 0; i < lines.Length; i++)
        {
            string[] fields = CSVParser.Split(lines[i]);
            // Each line must have more than language fields, or the indexing throws.
            values[i] = fields[language].Replace("\"", string.Empty);
        }
        return values;
    }
}
