/*
 * Business logic for accounting flight records, each pairing one arrival flight with one departure
 * flight, built on an AccFlightTableAdapter that is created lazily. Lookups and single-column
 * updates go straight to the adapter. The two richer save paths first read the underlying flights
 * through FlightBLL and fill in the arrival and departure columns, then call the full Save
 * overload, which writes every column. CheckAndDelete will not delete a record that is printed,
 * locked, invoiced or already has service-charge revenue from AccFlightRevenueBLL, and it reports
 * the reason as a BLLException carrying an error code.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using RevenueDAL.RevenueTableAdapters;
using System.ComponentModel;
using Utilities;
using FlightDAL.FlightDALTableAdapters;
using RevenueDAL.Revenue;
using FlightBLL;

namespace RevenueBLL
{
    [System.ComponentModel.DataObject]
    public class AccFlightBLL
    {
        /// <summary>
        /// Created on the first read of Adapter and then reused for every call made on this
        /// instance.
        /// </summary>
        private AccFlightTableAdapter _accFlightAdapter = null;
        protected AccFlightTableAdapter Adapter
        {
            get
            {
                if (_accFlightAdapter == null)
                    _accFlightAdapter = new AccFlightTableAdapter();

                return _accFlightAdapter;
            }
        }

        /// <summary>
        /// ContractBLL.GetByFlight reads the first row of this table to find the record's carrier
        /// and date.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public AccFlightDataTable GetById(int accFlightId)
        {
            return Adapter.GetByKey(accFlightId);
        }

        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public AccFlightDataTable GetByDetail(string arrFlightNo, DateTime arrFlightDate, string depFlightNo, DateTime depFlightDate, string usedFor)
        {
            return Adapter.GetByDetail(arrFlightNo, arrFlightDate, depFlightNo, depFlightDate, usedFor);
        }

        /// <summary>
        /// The mode value goes unchanged to the adapter's GetByDetailId query, and that query
        /// decides what it means.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public AccFlightDataTable GetByDetail(int arrFlightId, int depFlightId, string usedFor, int mode)
        {
            return Adapter.GetByDetailId(arrFlightId, depFlightId, usedFor, mode);
        }

        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public AccFlightDataTable GetFlightsLinked(DateTime date, string baseStation, int mode)
        {
            return Adapter.GetFlightsLinked(date, baseStation, mode);
        }

        /// <summary>
        /// This full save passes every column of both sides to Adapter.Save in this order and
        /// returns the table it gets back. SaveFlightInfo and the id-based Save both end here, so
        /// adding a column means changing all three methods.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update, true)]
        public AccFlightDataTable Save(int accFlightId, int arrFlightId, string arrFlightNo, DateTime arrFlightDate, string sta, string eta, string ata, string chockOnTime, string arrRoute, string arrACRegNo, string arrACType, string arrParkingBay, string arrGate, string arrFlightNature, string arrFlightType, string arrRemarks, string arrStatus, int depFlightId, string depFlightNo, DateTime depFlightDate, string std, string etd, string atd, string chockOffTime, string ciClosedTime, string bsd, string bfd, string depRoute, string depACRegNo, string depACType, string depParkingBay, string depGate, string depFlightNature, string depFlightType, string depRemarks, string depStatus, string route, string checkStatus, string remarks, string status, string userId, string usedFor, bool isFlight)
        {
            return Adapter.Save(accFlightId, arrFlightId, arrFlightNo, arrFlightDate, sta, eta, ata, chockOnTime, arrRoute, arrACRegNo, arrACType, arrParkingBay, arrGate, arrFlightNature, arrFlightType, arrRemarks, arrStatus, depFlightId, depFlightNo, depFlightDate, std, etd, atd, chockOffTime, ciClosedTime, bsd, bfd, depRoute, depACRegNo, depACType, depParkingBay, depGate, depFlightNature, depFlightType, depRemarks, depStatus, route, checkStatus, remarks, status, userId, usedFor, isFlight);
        }

        /// <summary>
        /// Splits the route into arrival and departure parts and looks up each side's flight by
        /// number and date at the base station. The caller's aircraft type, registration, nature
        /// and type are used for both sides. If isFlight is true and neither flight is found, it
        /// returns null and writes nothing.
        /// </summary>
        public AccFlightDataTable SaveFlightInfo(int accFlightId, string arrFlightNo, string depFlightNo, DateTime arrFlightDate, DateTime depFlightDate, string acType, string acRegNo, string route, string chockOnTime, string chockOffTime, string flightType, string flightNature, string remarks, string userId, string checkStatus, string status, string usedFor, bool isFlight, string baseStation)
        {
            string arrRoute = "";
            string depRoute = "";
            int arrFlightId = 0;
            int depFlightId = 0;
            string sta = "";
            string std = "";
            string eta = "";
            string etd = "";
            string ata = "";
            string atd = "";
            string bsd = "";
            string bfd = "";
            string arrChockOnTime = "";
            string depChockOffTime = "";
            string arrCiClosedTime = "";
            string arrCounter = "";
            string arrBsd = "";
            string arrBfd = "";
            string ciClosedTime = "";
            string depCounter = "";
            string arrParkingBay = "";
            string arrGate = "";
            // The "OPN" defaults only last for a side that is not looked up, because GetByDetails
            // overwrites every out parameter.
            string arrStatus = "OPN";
            string arrRemarks = "";
            string depParkingBay = "";
            string depGate = "";
            string depStatus = "OPN";
            string depRemarks = "";
            // SplitRoute fills arrRoute and depRoute through ref. The undivided route is still
            // saved as the combined route.
            FlightUtils.SplitRoute(route, ref arrRoute, ref depRoute);

            FlightBLL.FlightBLL flightBLL = new FlightBLL.FlightBLL();
            // A missing flight number leaves its id at 0 and puts Constants.NULL_DATE on that side
            // instead of the caller's date.
            if (arrFlightNo != null && arrFlightNo != "")
            {
                // Every out parameter here replaces its default, so a side that is looked up takes
                // its times, bay, gate, status and remarks from the flight and not from the
                // caller.
                flightBLL.GetByDetails(arrFlightNo, arrFlightDate, "A", out arrFlightId, out sta, out eta, out ata, out arrChockOnTime,
                    out arrCiClosedTime, out arrBsd, out arrBfd, out arrCounter, out arrParkingBay, out arrGate, out arrStatus, out arrRemarks, baseStation);
            }
            else
                arrFlightDate = Constants.NULL_DATE;
            // The departure lookup mirrors the arrival one, with "D" in place of "A". Only this
            // side supplies the check-in closed and boarding times that reach Save.
            if (depFlightNo != null && depFlightNo != "")
                flightBLL.GetByDetails(depFlightNo, depFlightDate, "D", out depFlightId, out std, out etd, out atd, out depChockOffTime,
                    out ciClosedTime, out bsd, out bfd, out depCounter, out depParkingBay, out depGate, out depStatus, out depRemarks, baseStation);
            else
                depFlightDate = Constants.NULL_DATE;

            // For a non-flight record there may be no flight to read a chock time from, so the
            // caller's chock-on and chock-off times are used.
            if (!isFlight)
            {
                arrChockOnTime = chockOnTime;
                depChockOffTime = chockOffTime;
            }

            // Example: with both flight numbers empty and isFlight true, both ids stay 0 and null
            // is returned. With isFlight false, the record is saved even though both ids are 0.
            if (arrFlightId != 0 || depFlightId != 0 || !isFlight)
            {
                // acRegNo, acType, flightNature and flightType fill the matching columns on both
                // the arrival and the departure side.
                return Save(accFlightId, arrFlightId, arrFlightNo, arrFlightDate, sta, eta, ata, arrChockOnTime, arrRoute, acRegNo, acType, arrParkingBay,
                    arrGate, flightNature, flightType, arrRemarks, arrStatus, depFlightId, depFlightNo, depFlightDate, std, etd,
                    atd, depChockOffTime, ciClosedTime, bsd, bfd, depRoute, acRegNo, acType, depParkingBay, depGate, flightNature,
                    flightType, depRemarks, depStatus, route, checkStatus, remarks, status, userId, usedFor, isFlight);
            }
            else
                return null;

        }

        /// <summary>
        /// Loads each flight by its key. If a flight is not found, a new row that is not attached
        /// to the table is used in its place, with ScheduledTime set to "" so the route merge
        /// ignores that side's schedule. All saved columns are then copied from the two rows.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update, true)]
        public AccFlightDataTable Save(int accFlightId, int arrFlightId, int depFlightId,
           string checkStatus, string remarks, string status, string userId, string usedFor, bool isFlight)
        {
            string calRoute = "";

            FlightBLL.FlightBLL flightBLL = new FlightBLL.FlightBLL();
            FlightDAL.FlightDAL.FlightDataTable dtArr = flightBLL.GetByKey(arrFlightId);
            FlightDAL.FlightDAL.FlightRow rowArr;
            if (dtArr.Rows.Count > 0)
                rowArr = (FlightDAL.FlightDAL.FlightRow)dtArr.Rows[0];
            else
            {
                rowArr = dtArr.NewFlightRow();
                rowArr.ScheduledTime = "";
            }
            
            FlightDAL.FlightDAL.FlightDataTable dtDep = flightBLL.GetByKey(depFlightId);
            FlightDAL.FlightDAL.FlightRow rowDep;
            if (dtDep.Rows.Count > 0)
                rowDep = (FlightDAL.FlightDAL.FlightRow)dtDep.Rows[0];
            else
            {
                rowDep = dtDep.NewFlightRow();
                rowDep.ScheduledTime = "";
            }
            // For each side, the time is the chock time when it is set and not "0000". Otherwise
            // it is the first four characters of the scheduled time, and otherwise NULL_DATE.
            // Example: chock "" and scheduled "1430..." give "1430" on that side's flight date.
            try
            {
                DateTime arrDate = Constants.NULL_DATE;
                if (rowArr.ChockTime != "" && rowArr.ChockTime != "0000")
                    arrDate = DateAndString.TimeStringToDate(rowArr.FlightDate, rowArr.ChockTime);
                else if (rowArr.ScheduledTime != "" && rowArr.ScheduledTime != "0000")
                   arrDate = DateAndString.TimeStringToDate(rowArr.FlightDate, rowArr.ScheduledTime.Substring(0, 4));

                DateTime depDate = Constants.NULL_DATE;
                if (rowDep.ChockTime != "" && rowDep.ChockTime != "0000")
                    depDate = DateAndString.TimeStringToDate(rowDep.FlightDate, rowDep.ChockTime);
                else if (rowDep.ScheduledTime != "" && rowDep.ScheduledTime != "0000")
                    depDate = DateAndString.TimeStringToDate(rowDep.FlightDate, rowDep.ScheduledTime.Substring(0, 4));

                // If any step in this try throws, calRoute keeps its empty value and the record is
                // saved with an empty combined route.
                calRoute = FlightUtils.MergeRoute(rowArr.Route, rowDep.Route, arrDate, depDate, string.Empty);
            }
            catch { }

            // The arrival side passes no check-in closed or boarding times. Those columns come
            // only from the departure row.
            return Save(accFlightId, arrFlightId, rowArr.FlightNo,
                rowArr.FlightDate, rowArr.ScheduledTime, rowArr.EstimatedTime, rowArr.ActualTime, rowArr.ChockTime,
                rowArr.Route, rowArr.ACRegNo, rowArr.ACType, rowArr.ParkingBay,
                rowArr.Gate, rowArr.FlightNature, rowArr.FlightType, rowArr.Remarks, rowArr.Status, depFlightId, rowDep.FlightNo,
                rowDep.FlightDate, rowDep.ScheduledTime, rowDep.EstimatedTime, rowDep.ActualTime, rowDep.ChockTime, rowDep.CheckinClosedTime,
                rowDep.BoardingStart, rowDep.BoardingFinish, rowDep.Route, rowDep.ACRegNo, rowDep.ACType,
                rowDep.ParkingBay, rowDep.Gate, rowDep.FlightNature, rowDep.FlightType, rowDep.Remarks,
                rowDep.Status, calRoute, checkStatus, remarks, status, userId, usedFor, isFlight);
        }

        /// <summary>
        /// The four times go straight to the adapter for the given record.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update, true)]
        public AccFlightDataTable UpdateChockPushTowTime(DateTime chockOn, DateTime chockOff, DateTime pushedBackTime, DateTime towedTime, int accFlightId)
        {
            return Adapter.UpdateChockPushTowTime(chockOn, chockOff, pushedBackTime, towedTime, accFlightId);
        }

        #region CheckAndDelete
        /// <summary>
        /// Returns 1 after calling DeleteAccFlight. Otherwise it throws BLLException with code -1
        /// (printed, locked or invoiced) or -2 (service-charge revenue). The revenue check runs
        /// second, so when both apply, -2 and its message are reported. An id with no record skips
        /// the status checks, so only the revenue check can stop the delete.
        /// </summary>
        public int CheckAndDelete(int accFlightId)
        {
            bool delete = true;
            int errorCode = 0;
            string message = "";
            AccFlightDataTable dt = Adapter.GetByKey(accFlightId);
            if (dt!=null && dt.Rows.Count > 0)
            {
                AccFlightRow row = (AccFlightRow)dt.Rows[0];
                // "PR" and "LK" have the same values as Constants.STATUS_PRINTED and
                // STATUS_LOCKED. All three conditions share the printed message.
                if (row.CheckStatus == "PR" || row.Status == "LK" || row.Status == "PR")
                {
                    delete = false;
                    message = "Cannot be deleted. Flight has already been printed.";
                    errorCode = -1;
                }
                else
                {
                    // Reading a null column on a typed row throws. The empty catch then treats the
                    // record as not invoiced.
                    try
                    {
                        if (row.GhldInvoiceId > 0)
                        {
                            delete = false;
                            message = "Cannot be deleted. Flight has already been printed.";
                            errorCode = -1;
                        }
                    }
                    catch 
                    { }
                }
            }

            AccFlightRevenueBLL accFlightRevenueBLL = new AccFlightRevenueBLL();
            // "Service Charge" equals Constants.SERVICE_KIND_GHLD. A service id of 0 reaches the
            // adapter as an empty string.
            AccFlightRevenueDataTable dtFlightRevenue = accFlightRevenueBLL.GetByAccFlightId(accFlightId, "Service Charge", 0);
            if (dtFlightRevenue != null && dtFlightRevenue.Rows.Count > 0)
            {
                delete = false;
                message = "Cannot be deleted. Flight already has extra service.";
                errorCode = -2;
            }


            if (delete)
            {
                Adapter.DeleteAccFlight(accFlightId);
                errorCode = 1;
            }
            else
            {
                // Because this throws, the return below only ever returns 1.
                throw new BLLException(message, errorCode);
            }

            return errorCode;
        }
        #endregion


        /// <summary>
        /// The new status goes straight to the adapter for the given record.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update, true)]
        public AccFlightDataTable UpdateExtraServiceStatus(int accFlightId, string extraServiceStatus)
        {
            return Adapter.UpdateExtraServiceStatus(accFlightId, extraServiceStatus);
        }

        /// <summary>
        /// Both parking bays are written in a single adapter call.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update, true)]
        public AccFlightDataTable UpdateParkingBay(int accFlightId, string arrParkingBay, string depParkingBay)
        {
            return Adapter.UpdateParkingBay(accFlightId, arrParkingBay, depParkingBay);
        }
    }
}
