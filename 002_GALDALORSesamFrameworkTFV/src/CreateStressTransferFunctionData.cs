using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace GALDALOR.Sesam.Framework.TFV
{
    /// <summary>
    /// Parses the listing line by line into a map keyed by member id, with each member's hot spots
    /// kept in file order.
    /// </summary>
    internal static class CreateStressTransferFunctionData
    {
        public static SortedDictionary<string, List<MemberHotSpotData>> CreateMemberMap(ref FileInfo fileInfo)
        {
            var memberMap = new SortedDictionary<string, List<MemberHotSpotData>>();
            var sr = new StreamReader(fileInfo.FullName);
            string currentMemberId = string.Empty;
            var memberHotSpotData = new MemberHotSpotData();
            var ml = new List<MemberHotSpotData>();
            try
            {
                string line = sr.ReadLine();
                while (line != null)
                {
                    // Helpers that consume lines leave `line` on the next unread line, so these
                    // branches do not read again.
                    if (line.Contains("Hotspot stress transfer function"))
                    {
                        AddMemberHotSpotData(ref currentMemberId, ref sr, ref line, ref memberHotSpotData, ref ml, ref memberMap);
                    }
                    else if (line.Contains("Direction") && line.Contains("Wave Frequency"))
                    {
                        // Only tables whose header names an amplitude column are parsed. Other
                        // matching headers are skipped.
                        if (line.Contains("Stress Amp.") || line.Contains("HSSR T.F."))
                        {
                            List<DirectionAndTransfer> datList = GetDirectionAndTransferData(ref sr, ref line);
                            // A table found before the first hot-spot header goes into the initial
                            // record, which is never added to the map.
                            memberHotSpotData.DirectionAndTransferData.Add(datList);
                        }
                        else
                        {
                            line = sr.ReadLine();
                        }
                    }
                    else
                    {
                        line = sr.ReadLine();
                    }
                }

                // The last data in the map will not be updated inside the loop above, so update it here,
                // unless no hot spot was found at all...
                if (!string.IsNullOrEmpty(currentMemberId))
                {
                    UpdateMemberMap(ref currentMemberId, ref ml, ref memberMap);
                }
                return memberMap;
            }
            finally
            {
                sr.Dispose();
            }
        }

        private static void AddMemberHotSpotData(ref string currentMemberId, ref StreamReader sr, ref string line,
                                                 ref MemberHotSpotData memberHotSpotData,
                                                 ref List<MemberHotSpotData> ml,
                                                 ref SortedDictionary<string, List<MemberHotSpotData>> memberMap)
        {
            if (memberHotSpotData == null)
            {
                throw new ArgumentNullException("memberHotSpotData");
            }
            // Try and get the next MemberHotspot data set...
            memberHotSpotData = GetMemberHotspotData(ref sr, ref line);

            if (memberHotSpotData != null)
            {
                string memberId = memberHotSpotData.MemberId;

                // An empty current id means nothing has been collected yet.
                if (string.IsNullOrEmpty(currentMemberId)) // The initialization...
                {
                    currentMemberId = memberId;
                    ml.Add(memberHotSpotData);
                }
                else
                {
                    // Grouping ignores case, but the map key keeps the casing first seen, and the
                    // map lookup is case-sensitive.
                    if (currentMemberId.ToUpperInvariant().Equals(memberId.ToUpperInvariant()))
                    // Not case sensitive...
                    {
                        // This member id is equal to the one used most resently, so add the data in to the same List
                        ml.Add(memberHotSpotData);
                    }
                    else
                    {
                        // Consecutive hot spots of one member form a run that is flushed when the
                        // member changes. A later run with the same key is appended to the earlier
                        // one.
                        UpdateMemberMap(ref currentMemberId, ref ml, ref memberMap);
                        ml = new List<MemberHotSpotData>();
                        currentMemberId = memberId;
                        ml.Add(memberHotSpotData);
                    }
                }
            }
        }

        private static void FillDirectionAndTransferDataList(double direction, ref List<double> frequencies, ref List<double> stressAmplitudes, ref List<DirectionAndTransfer> datList)
        {
            datList.Add(new DirectionAndTransfer { Direction = direction, Frequencies = frequencies, StressAmplitudes = stressAmplitudes });
        }

        /// <summary>
        /// A line with one value starts a new direction, and a line with two values adds a
        /// frequency and amplitude pair. Lines with any other count are ignored. A blank line or
        /// end of file ends the table, and the last direction is always flushed, so a table with no
        /// direction line still yields one entry with direction 0.
        /// </summary>
        private static List<DirectionAndTransfer> GetDirectionAndTransferData(ref StreamReader sr, ref string line)
        {
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }
            var datList = new List<DirectionAndTransfer>();
            bool firstDirection = false;
            double direction = 0;
            var frequencies = new List<double>();
            var stressAmplitudes = new List<double>();

            line = sr.ReadLine();
            while (!string.IsNullOrEmpty(line))
            {
                List<string> splitValues = Regex.Split(line.Trim(), " ").Where(s => !string.IsNullOrWhiteSpace(s)).ToList();
                if (splitValues.Count == 1)
                {
                    if (firstDirection)
                    {
                        FillDirectionAndTransferDataList(direction, ref frequencies, ref stressAmplitudes, ref datList);
                        frequencies = new List<double>();
                        stressAmplitudes = new List<double>();
                    }
                    else
                    {
                        firstDirection = true;
                    }
                    // A non-numeric value throws FormatException, which ends the whole parse.
                    direction = Convert.ToDouble(splitValues[0], CultureInfo.InvariantCulture);
                }
                else if (splitValues.Count == 2)
                {
                    double frequency = Convert.ToDouble(splitValues[0], CultureInfo.InvariantCulture);
                    double stressAmplitude = Convert.ToDouble(splitValues[1], CultureInfo.InvariantCulture);
                    frequencies.Add(frequency);
                    stressAmplitudes.Add(stressAmplitude);
                }
                line = sr.ReadLine();
            }
            FillDirectionAndTransferDataList(direction, ref frequencies, ref stressAmplitudes, ref datList);

            return datList;
        }

        /// <summary>
        /// Skips two lines, reads the hot-spot line, then advances once more so the caller
        /// continues after it. Returns null at end of file.
        /// </summary>
        private static MemberHotSpotData GetMemberHotspotData(ref StreamReader sr, ref string line)
        {
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }
            // Usually the data follow a strict scheme: <empty line>, <empty line>, 
            // Hotspot stress transfer function<add spaces>, member id<add spaces>, order of S-N curve<add spaces>
            // In the case of 10 HotSpots:
            // Hot-spot #                x       y       z       x.cos      y.cos      z.cos
            // 10 MemberX        3 7.00e;00 3.50e+00 1.00e+00  1.0000e+00 0.0000e+00 0.0000e+00
            // our implementation start here with what ever is left to read on this line here after using ReadLine once
            // only a precaution...
            line = sr.ReadLine();
            // get the next line with the header data
            line = sr.ReadLine();
            // get the next line with the hotspot data
            line = sr.ReadLine();

            if (line != null) // Precaution, if this is not the last line...
            {
                List<string> splitValues = Regex.Split(line.Trim(), " ").Where(v => !string.IsNullOrWhiteSpace(v)).ToList();
                line = sr.ReadLine();
                // The constructor of MemberHotSpotData decides what each field means.
                return new MemberHotSpotData(ref splitValues);
            }
            return null;
        }

        /// <summary>
        /// Merges a run into any existing list for the same key, otherwise stores the list itself.
        /// </summary>
        private static void UpdateMemberMap(ref string currentMemberId, ref List<MemberHotSpotData> ml, ref SortedDictionary<string, List<MemberHotSpotData>> memberMap)
        {
            List<MemberHotSpotData> memberList;
            if (memberMap.TryGetValue(currentMemberId, out memberList))
            {
                memberList.AddRange(ml);
            }
            else
            {
                memberMap.Add(currentMemberId, ml);
            }
        }
    }
}
