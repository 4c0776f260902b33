/*
 * Declares the typed flight table and row, and the adapter that fills them from database
 * functions. The table fixes its columns and their defaults in its constructor. Its
 * NewRowFromBuilder override makes every row it creates a FlightRow, whether the row comes from
 * NewFlightRow or from the adapter's fill, so callers can cast rows and use the named properties.
 */
using System;
using System.Data;
using RevenueDAL.RevenueTableAdapters;

namespace FlightDAL
{
    /// <summary>
    /// The flights of flight operations, as the Revenue database holds them.
    /// </summary>
    public class FlightDAL
    {
        /// <summary>
        /// Every column has a default ('' for text, 0 for the id, 1900-01-01 for FlightDate), so a
        /// new row is a blank flight.
        /// </summary>
        public class FlightDataTable : DataTable
        {
            public FlightDataTable()
            {
                // FlightId and FlightDate are the only non-text columns; the loop adds the twenty
                // text columns, each defaulting to ''.
                Columns.Add("FlightId", typeof(int)).DefaultValue = 0;
                Columns.Add("FlightDate", typeof(DateTime)).DefaultValue = new DateTime(1900, 1, 1);
                // The names are split on single spaces, so the two string pieces must join with
                // exactly one space between them, or two names would merge into one column.
                foreach (string name in ("FlightNo Direction BaseStation ScheduledTime EstimatedTime ActualTime ChockTime CheckinClosedTime BoardingStart BoardingFinish " +
                    "CheckinCounter Route ACRegNo ACType ParkingBay Gate FlightNature FlightType Remarks Status").Split(' '))
                    Columns.Add(name, typeof(string)).DefaultValue = "";
            }

            public FlightRow NewFlightRow() { return (FlightRow)NewRow(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FlightRow(builder); }
        }

        public class FlightRow : DataRow
        {
            public FlightRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Each getter unboxes with a cast, so a DBNull value throws InvalidCastException; a
            /// filled row must carry non-null values in any column that is read.
            /// </summary>
            public int FlightId { get { return (int)this["FlightId"]; } }
            public DateTime FlightDate { get { return (DateTime)this["FlightDate"]; } }
            public string FlightNo { get { return (string)this["FlightNo"]; } }
            public string ScheduledTime { get { return (string)this["ScheduledTime"]; } set { this["ScheduledTime"] = value; } }
            public string EstimatedTime { get { return (string)this["EstimatedTime"]; } }
            public string ActualTime { get { return (string)this["ActualTime"]; } }
            public string ChockTime { get { return (string)this["ChockTime"]; } }
            public string CheckinClosedTime { get { return (string)this["CheckinClosedTime"]; } }
            public string BoardingStart { get { return (string)this["BoardingStart"]; } }
            public string BoardingFinish { get { return (string)this["BoardingFinish"]; } }
            public string CheckinCounter { get { return (string)this["CheckinCounter"]; } }
            public string Route { get { return (string)this["Route"]; } }
            public string ACRegNo { get { return (string)this["ACRegNo"]; } }
            public string ACType { get { return (string)this["ACType"]; } }
            public string ParkingBay { get { return (string)this["ParkingBay"]; } }
            public string Gate { get { return (string)this["Gate"]; } }
            public string FlightNature { get { return (string)this["FlightNature"]; } }
            public string FlightType { get { return (string)this["FlightType"]; } }
            public string Remarks { get { return (string)this["Remarks"]; } }
            public string Status { get { return (string)this["Status"]; } }
        }
    }
}

namespace FlightDAL.FlightDALTableAdapters
{
    /// <summary>
    /// Shares FunctionTableAdapter with the revenue layer, so flights are read over the same
    /// "Revenue" connection string.
    /// </summary>
    public class FlightTableAdapter : FunctionTableAdapter
    {
        /// <summary>
        /// Returns an empty table, not null, when the key matches nothing.
        /// </summary>
        public FlightDAL.FlightDataTable GetByKey(int flightId) { return Fill<FlightDAL.FlightDataTable>("flight_getbykey", flightId); }

        public FlightDAL.FlightDataTable GetByDetails(string flightNo, DateTime flightDate, string direction, string baseStation)
        {
            return Fill<FlightDAL.FlightDataTable>("flight_getbydetails", flightNo, flightDate, direction, baseStation);
        }
    }
}
