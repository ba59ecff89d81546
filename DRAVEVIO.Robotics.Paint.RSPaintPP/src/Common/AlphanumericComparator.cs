/*
 * Compares two values as strings, case-insensitively, reading each run of digits as one number, so
 * "P2" sorts before "P10". Both strings are walked with their own index, because digit runs of
 * different lengths move the two indexes apart. The first difference found decides the result, and
 * a prefix sorts first.
 */
using System;
using System.Collections;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.Common
{
    /// <summary>Orders strings so that runs of digits compare by their value ("P2" before "P10").</summary>
    public class AlphanumericComparator : IComparer
    {
        public int Compare(object x, object y)
        {
            // Convert.ToString turns null into an empty string, so null sorts before any non-empty
            // value.
            string a = Convert.ToString(x), b = Convert.ToString(y);
            int i = 0, j = 0;
            while (i < a.Length && j < b.Length)
            {
                if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
                {
                    int si = i, sj = j;
                    while (i < a.Length && char.IsDigit(a[i])) i++;
                    while (j < b.Length && char.IsDigit(b[j])) j++;
                    // Leading zeros are trimmed, so "007" and "7" count as equal and the walk goes
                    // on past them.
                    string na = a.Substring(si, i - si).TrimStart('0'), nb = b.Substring(sj, j - sj).TrimStart('0');
                    // After trimming, the longer digit string is the larger number, whatever its
                    // size, so it never overflows; "2" against "10" gives lengths 1 and 2, so -1.
                    // Only runs of equal length are compared digit by digit.
                    int c = na.Length != nb.Length ? na.Length.CompareTo(nb.Length) : string.CompareOrdinal(na, nb);
                    if (c != 0)
                        return c;
                }
                else
                {
                    int c = char.ToUpperInvariant(a[i]).CompareTo(char.ToUpperInvariant(b[j]));
                    if (c != 0)
                        return c;
                    i++; j++;
                }
            }
            // All compared characters matched, so the string with fewer characters left comes
            // first: "P" against "P1" compares 0 with 1.
            return (a.Length - i).CompareTo(b.Length - j);
        }
    }
}
