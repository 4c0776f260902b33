/*
 * Reads flights through a table adapter that is created on first use and kept per instance.
 * GetByKey returns the filled table as it is. GetByDetails takes the first match and copies its
 * times, places, status and remarks into out parameters, falling back to a blank row when nothing
 * matches.
 */
using System;
using System.ComponentModel;
using FlightDAL.FlightDALTableAdapters;

namespace FlightBLL
{
    /// <summary>
    /// Marks the class for data-source designers such as ObjectDataSource, with GetByKey as its
    /// default select.
    /// </summary>
    [DataObject]
    public class FlightBLL
    {
        private FlightTableAdapter _flightAdapter = null;
        protected FlightTableAdapter Adapter
        {
            get
            {
                if (_flightAdapter == null)
                    _flightAdapter = new FlightTableAdapter();

                return _flightAdapter;
            }
        }

        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public FlightDAL.FlightDAL.FlightDataTable GetByKey(int flightId)
        {
            return Adapter.GetByKey(flightId);
        }

        /// <summary>
        /// Reads the flight of that number, date and direction ("A" or "D") at the base station.
        /// When none matches, the id is 0 and every string is empty.
        /// </summary>
        public void GetByDetails(string flightNo, DateTime flightDate, string direction, out int flightId, out string scheduledTime, out string estimatedTime,
            out string actualTime, out string chockTime, out string checkinClosedTime, out string boardingStart, out string boardingFinish, out string checkinCounter,
            out string parkingBay, out string gate, out string status, out string remarks, string baseStation)
        {
            FlightDAL.FlightDAL.FlightDataTable dt = Adapter.GetByDetails(flightNo, flightDate, direction, baseStation);
            // NewFlightRow is not added to the table, and its values come from the column
            // defaults, which give the 0 id and the empty strings. When several rows match, only
            // the first is read.
            FlightDAL.FlightDAL.FlightRow row = dt.Rows.Count > 0 ? (FlightDAL.FlightDAL.FlightRow)dt.Rows[0] : dt.NewFlightRow();
            flightId = row.FlightId;
            scheduledTime = row.ScheduledTime;
            estimatedTime = row.EstimatedTime;
            actualTime = row.ActualTime;
            chockTime = row.ChockTime;
            checkinClosedTime = row.CheckinClosedTime;
            boardingStart = row.BoardingStart;
            boardingFinish = row.BoardingFinish;
            checkinCounter = row.CheckinCounter;
            parkingBay = row.ParkingBay;
            gate = row.Gate;
            status = row.Status;
            remarks = row.Remarks;
        }
    }
}
