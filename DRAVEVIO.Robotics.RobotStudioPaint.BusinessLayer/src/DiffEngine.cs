using System;
using System.Collections;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Diff States i.e the states that a range can exist with in
    /// </summary>
    public enum RangeStatus
    {
        Equal,
        Delete,
        Insert,
        Replace,
        NoOp
    }
    /// <summary>
    /// Creates DiffState entries lazily, so slots that are never read stay null.
    /// </summary>
    internal class DiffStateList
    {
        private readonly DiffState[] states;
        public DiffStateList(int destCount)
        {
            states = new DiffState[destCount];

        }
        public DiffState GetByIndex(int index)
        {
            DiffState state = states[index];

            if (state == null)
            {
                state = new DiffState();
                states[index] = state;
            }
            return state;
        }
    }
    /// <summary>
    /// Line that is different
    /// </summary>
    public class TextLine : IComparable
    {
        public int hash;
        public string Line;
        public TextLine(string str)
        {
            Line = str.Replace("\t", "    ");
            // The hash is taken from the text before tabs are expanded, so Line and hash can
            // disagree about tabs.
            hash = str.GetHashCode();

        }
        public int CompareTo(object obj)
        {
            // Lines compare by hash alone, so two different lines with the same hash count as
            // equal. Throws if obj is not a TextLine.
            return hash.CompareTo(((TextLine)obj).hash);
        }
    }
    /// <summary>
    /// Provides a Diff List abstraction layer. This means that we can use 
    /// a file, a string or any data stream in the diff engine.
    /// </summary>
    public class DiffListString : IDiffList
    {
        private readonly ArrayList lines;

        private const int MaxLineLength = 1024;

        public DiffListString(string str, bool includeWhitespace)
        {
            lines = new ArrayList();
            // Carriage returns are dropped before splitting, so "a\r\nb\n" gives "a", "b" and a
            // final empty line.
            foreach (string lne in str.Replace("\r", "").Split('\n'))
            {
                // rawLines keeps the untrimmed text at the same index as lines, for GetRawLine.
                rawLines.Add(lne ?? "");
                if (includeWhitespace)
                    lines.Add(new TextLine(lne ?? ""));
                else
                    lines.Add(new TextLine((lne ?? "").Trim()));
            }
        }

        public DiffListString(string fileName)
        {
            lines = new ArrayList();
            using (var sr = new System.IO.StreamReader(fileName))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    // A single overlong line aborts reading the whole file.
                    if (line.Length > MaxLineLength)
                        throw new InvalidOperationException(
                            $"File contains a line greater than {MaxLineLength} characters."
                        );
                    rawLines.Add(line);
                    lines.Add(new TextLine(line));
                }
            }
        }

        /// <summary>
        /// Returns the raw line at a particular index
        /// </summary>
        /// <param name="index">The index</param>
        /// <returns>The line</returns>
        public string GetRawLine(int index)
        {
            return rawLines[index];
        }

        public int Count()
        {
            return lines.Count;
        }

        public IComparable GetByIndex(int index)
        {
            return (TextLine)lines[index];
        }
        /// <summary>
        /// Initialised in its declaration, which runs before either constructor body adds to it.
        /// </summary>
        private readonly System.Collections.Generic.List<string> rawLines = new System.Collections.Generic.List<string>();
    }
}
