/*
 * Keeps, process-wide and ordered by radio ID, the radios the user tracks or shows on the map.
 * SetTrackingRecordPath loads them, and each add or delete saves the whole file, all under a lock
 * on the record map. The two query methods return new ArrayLists of boxed int IDs, so changing
 * those lists does not touch the stored records.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ClientConfig
{
    /// <summary>
    /// A radio that the user tracks or shows on the map
    /// </summary>
    public class TrackingRecordClass
    {
        public TrackingRecordClass(int radioID, bool isTracking, bool isOnMap)
        {
            RadioID = radioID;
            IsTracking = isTracking;
            IsOnMap = isOnMap;
        }

        public int RadioID { get; set; }
        public bool IsTracking { get; set; }
        public bool IsOnMap { get; set; }
    }

    /// <summary>
    /// The radios tracked or shown on the map, restored at the next start: &lt;user&gt;_trackingRecord.txt, "radioID|tracking|onMap" a line
    /// </summary>
    public class TrackingRecordList
    {
        private static readonly TrackingRecordList _instance = new TrackingRecordList();
        private readonly SortedDictionary<int, TrackingRecordClass> _records = new SortedDictionary<int, TrackingRecordClass>();
        private string _path;

        public static TrackingRecordList GetInstance
        {
            get { return _instance; }
        }

        public void SetTrackingRecordPath(string path)
        {
            lock (_records)
            {
                _path = path;
                _records.Clear();
                // Lines need at least three fields, and a repeated radio ID keeps the last line. A
                // non-numeric ID throws from int.Parse after the map has already been cleared.
                foreach (string[] f in RecordFile.Read(path).Where(f => f.Length >= 3))
                {
                    _records[int.Parse(f[0])] = new TrackingRecordClass(int.Parse(f[0]), f[1] == "1", f[2] == "1");
                }
            }
        }

        /// <summary>
        /// radio IDs being tracked
        /// </summary>
        public ArrayList GetTrackingRadios()
        {
            lock (_records)
            {
                return new ArrayList(_records.Values.Where(r => r.IsTracking).Select(r => r.RadioID).ToList());
            }
        }

        /// <summary>
        /// radio IDs shown on the map
        /// </summary>
        public ArrayList GetOnMapRadios()
        {
            lock (_records)
            {
                return new ArrayList(_records.Values.Where(r => r.IsOnMap).Select(r => r.RadioID).ToList());
            }
        }

        public void AddTrackingRadio(int radioID, TrackingRecordClass record)
        {
            lock (_records)
            {
                // The key is the radioID argument, while Save writes record.RadioID, so if the two
                // differ the next load files the record under record.RadioID.
                _records[radioID] = record;
                Save();
            }
        }

        public void DeleteTrackingRadio(int radioID)
        {
            lock (_records)
            {
                _records.Remove(radioID);
                Save();
            }
        }

        public bool IsExistRadio(int radioID)
        {
            lock (_records)
            {
                return _records.ContainsKey(radioID);
            }
        }

        private void Save()
        {
            // Runs only inside the callers' lock, and the records come out in ascending radio ID
            // because the map is sorted.
            RecordFile.Write(_path, _records.Values.Select(r => string.Join("|", r.RadioID, r.IsTracking ? "1" : "0", r.IsOnMap ? "1" : "0")));
        }
    }
}
