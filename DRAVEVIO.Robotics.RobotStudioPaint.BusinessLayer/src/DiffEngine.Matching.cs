/*
 * Compares two item lists by finding the longest run of equal items in a destination and source
 * range, recording it as an Equal span, and doing the same for the parts before and after it. A
 * DiffState per destination index remembers the best run found from that line, so deeper calls
 * reuse it while it still fits inside their range. ProcessDiff must run before DiffReport, which
 * reads the lists and matches that ProcessDiff stored. DiffReport then walks the equal spans in
 * destination order and turns each gap between them into Replace, Insert and Delete spans.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>The longest run of equal lines found from one destination line.</summary>
    internal class DiffState
    {
        /// <summary>
        /// A StartIndex of -1 with status Unknown means no search has been made from this line yet.
        /// </summary>
        public int StartIndex { get; private set; } = -1;
        public int Length { get; private set; }
        public DiffStatus Status { get; private set; } = DiffStatus.Unknown;

        public void SetMatch(int start, int length)
        {
            StartIndex = start;
            Length = length;
            // A length of 0 marks NoMatch, which the range search never reuses as a remembered
            // run.
            Status = length > 0 ? DiffStatus.Matched : DiffStatus.NoMatch;
        }
    }

    /// <summary>A run of lines that is equal, inserted, deleted or replaced between source and destination.</summary>
    public class DiffResultSpan
    {
        /// <summary>
        /// Insert spans carry -1 as source index and Delete spans -1 as destination index.
        /// </summary>
        public DiffResultSpan(RangeStatus status, int destIndex, int sourceIndex, int length)
        {
            Status = status;
            DestIndex = destIndex;
            SourceIndex = sourceIndex;
            Length = length;
        }

        public RangeStatus Status { get; }
        public int DestIndex { get; }
        public int SourceIndex { get; }
        public int Length { get; }
    }

    /// <summary>
    /// Compares two lists by taking the longest equal run and comparing the parts before and after
    /// it the same way. SlowPerfect tries every start line; the faster levels skip past a run once found.
    /// </summary>
    public class DiffEngine
    {
        private IDiffList _source;
        private IDiffList _dest;
        private DiffEngineLevel _level;
        private DiffStateList _states;
        /// <summary>
        /// These fields hold the state of one ProcessDiff call and are replaced by the next one.
        /// </summary>
        private List<DiffResultSpan> _matches;

        public void ProcessDiff(IDiffList source, IDiffList destination, DiffEngineLevel level)
        {
            _source = source;
            _dest = destination;
            _level = level;
            _matches = new List<DiffResultSpan>();
            // One state per destination line, shared by all recursive calls.
            _states = new DiffStateList(destination.Count());
            // Ends are inclusive. An empty list gives an end of -1, so the loop does not run and
            // nothing matches.
            ProcessRange(0, destination.Count() - 1, 0, source.Count() - 1);
        }

        private int RunLength(int destIndex, int sourceIndex, int maxLength)
        {
            int length = 0;
            // Counts equal items from both positions and stops at the first item whose CompareTo
            // is not 0, or at maxLength.
            while (length < maxLength && _dest.GetByIndex(destIndex + length).CompareTo(_source.GetByIndex(sourceIndex + length)) == 0)
                length++;
            return length;
        }

        private void ProcessRange(int destStart, int destEnd, int sourceStart, int sourceEnd)
        {
            int bestDest = -1, bestSource = -1, bestLength = 0;
            // The loop stops once the destination lines left in the range could not beat the best
            // run.
            for (int d = destStart; d <= destEnd && destEnd - d + 1 > bestLength; d++)
            {
                DiffState state = _states.GetByIndex(d);
                // A remembered run is still valid while it lies wholly inside this range.
                bool valid = state.Status == DiffStatus.Matched && state.StartIndex >= sourceStart && state.StartIndex + state.Length - 1 <= sourceEnd && d + state.Length - 1 <= destEnd;
                if (!valid)
                {
                    int start = -1, length = 0;
                    // The same cut is made on the source side against the best run from this line.
                    for (int s = sourceStart; s <= sourceEnd && sourceEnd - s + 1 > length; s++)
                    {
                        // The limit is the shorter of the two remaining spans, so a run never
                        // passes either end. For example, d=3, destEnd=5, s=7 and sourceEnd=8 give
                        // min(2,1)+1 = 2.
                        int run = RunLength(d, s, System.Math.Min(destEnd - d, sourceEnd - s) + 1);
                        if (run > length) { start = s; length = run; }
                    }
                    // The result is stored so later calls on smaller ranges can reuse it.
                    state.SetMatch(start, length);
                }
                // Strictly greater means that, among runs of equal length, the first destination
                // line wins.
                if (state.Length > bestLength)
                {
                    bestDest = d;
                    bestSource = state.StartIndex;
                    bestLength = state.Length;
                    // The faster levels jump past the run: a run at d=4 of length 3 sets d to 6,
                    // and the loop goes on at 7, so starts inside a run are not tried.
                    if (_level != DiffEngineLevel.SlowPerfect)
                        d += bestLength - 1;
                }
            }
            // A range with no equal items stays unmatched; DiffReport reports it as a gap.
            if (bestLength == 0)
                return;
            _matches.Add(new DiffResultSpan(RangeStatus.Equal, bestDest, bestSource, bestLength));
            // The part before the run is searched only when both sides still have lines there.
            if (destStart < bestDest && sourceStart < bestSource)
                ProcessRange(destStart, bestDest - 1, sourceStart, bestSource - 1);
            if (bestDest + bestLength <= destEnd && bestSource + bestLength <= sourceEnd)
                ProcessRange(bestDest + bestLength, destEnd, bestSource + bestLength, sourceEnd);
        }

        /// <summary>All spans in destination order; the lines between equal runs are replaced, inserted or deleted.</summary>
        public List<DiffResultSpan> DiffReport()
        {
            var report = new List<DiffResultSpan>();
            int dest = 0, source = 0;
            // A zero-length end span at both list counts makes the loop report the gap after the
            // last match; its own length of 0 keeps it out of the report.
            var end = new DiffResultSpan(RangeStatus.Equal, _dest.Count(), _source.Count(), 0);
            // Runs are found inside ever smaller ranges on both sides, so sorting by destination
            // also leaves the source indexes rising.
            foreach (DiffResultSpan match in _matches.OrderBy(m => m.DestIndex).Concat(new[] { end }))
            {
                // Example: dest=0, source=0 and a match at destination 3 and source 1 give
                // destGap=3, sourceGap=1 and common=1. That yields a Replace of 1 line at (0,0)
                // and an Insert of 2 lines at destination 1.
                int destGap = match.DestIndex - dest, sourceGap = match.SourceIndex - source, common = System.Math.Min(destGap, sourceGap);
                if (common > 0) report.Add(new DiffResultSpan(RangeStatus.Replace, dest, source, common));
                if (destGap > common) report.Add(new DiffResultSpan(RangeStatus.Insert, dest + common, -1, destGap - common));
                if (sourceGap > common) report.Add(new DiffResultSpan(RangeStatus.Delete, -1, source + common, sourceGap - common));
                if (match.Length > 0) report.Add(match);
                // Both positions move to just past the equal run.
                dest = match.DestIndex + match.Length;
                source = match.SourceIndex + match.Length;
            }
            return report;
        }
    }
}
