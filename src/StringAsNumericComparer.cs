/*
 * Walks both strings together. Where both hold a digit, the whole digit runs compare as numbers;
 * elsewhere single characters compare by code.
 */
using System.Collections.Generic;

namespace TestView3._0
{
    /// <summary>
    /// Compares port names so that runs of digits compare by value: COM2 before COM10.
    /// </summary>
    public class StringAsNumericComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                {
                    int si = i, sj = j;
                    while (i < x.Length && char.IsDigit(x[i])) i++;
                    while (j < y.Length && char.IsDigit(y[j])) j++;
                    // With leading zeros removed, "007" equals "7". The longer remaining run is
                    // the larger number, and runs of equal length compare digit by digit, so long
                    // runs cannot overflow.
                    string nx = x.Substring(si, i - si).TrimStart('0');
                    string ny = y.Substring(sj, j - sj).TrimStart('0');
                    if (nx.Length != ny.Length)
                        return nx.Length - ny.Length;
                    int result = string.CompareOrdinal(nx, ny);
                    if (result != 0)
                        return result;
                }
                else
                {
                    if (x[i] != y[j])
                        return x[i] - y[j];
                    i++;
                    j++;
                }
            }
            // When one string runs out first, the one with characters left is greater, so "COM"
            // sorts before "COM1"; two equal ends give 0.
            return (x.Length - i) - (y.Length - j);
        }
    }
}
