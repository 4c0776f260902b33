/*
 * Business logic for the service revenue lines of an accounting flight, built on an
 * AccFlightRevenueTableAdapter that is created lazily. Save inserts or updates a line identified
 * by flight, service and serving number, always with rate, amount and VAT set to 0 and currency
 * "USD". GetServiceChargeInfo prices a row in memory using ServicePriceBLL and the database's
 * charge calculation. AccFlightBLL calls GetByAccFlightId to block deleting a flight that has
 * service charges.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using RevenueDAL.RevenueTableAdapters;
using System.ComponentModel;
using RevenueDAL.Revenue;
using Utilities;

namespace RevenueBLL
{
    [System.ComponentModel.DataObject]
    public class AccFlightRevenueBLL
    {
        /// <summary>
        /// Created on the first read of Adapter and then reused.
        /// </summary>
        private AccFlightRevenueTableAdapter _accFlightRevenueAdapter = null;
        protected AccFlightRevenueTableAdapter Adapter
        {
            get
            {
                if (_accFlightRevenueAdapter == null)
                    _accFlightRevenueAdapter = new AccFlightRevenueTableAdapter();

                return _accFlightRevenueAdapter;
            }
        }

        /// <summary>
        /// Fills in the rate, currency, price id and capacity from the contract price, then lets
        /// the database work out the amount and VAT. Any error, including a null amount or VAT, is
        /// thrown as BLLException.
        /// </summary>
        public void GetServiceChargeInfo(ref AccFlightRevenueRow rowAccFlightRevenue, int contractId)
        {
            try
            {
                // If no price row is found, secondBlockCharge stays 0 and the row keeps its
                // current rate, currency, price id and capacity.
                decimal secondBlockCharge = 0;
                ServicePriceBLL servicePriceBLL = new ServicePriceBLL();
                ServicePriceDataTable servicePriceDataTable = servicePriceBLL.GetPrice(rowAccFlightRevenue.AccFlightId, rowAccFlightRevenue.ServiceId, contractId);
                if (servicePriceDataTable != null && servicePriceDataTable.Rows.Count > 0)
                {
                    ServicePriceRow servicePriceRow = (ServicePriceRow)servicePriceDataTable.Rows[0];
                    rowAccFlightRevenue.Rate = servicePriceRow.Price;
                    rowAccFlightRevenue.Currency = servicePriceRow.Currency;
                    rowAccFlightRevenue.ServicePriceId = servicePriceRow.ServicePriceId;
                    rowAccFlightRevenue.Capacity = servicePriceRow.Capacity;
                    secondBlockCharge = servicePriceRow.SecondBlockCharge;
                }

                decimal? amount = 0;
                decimal? vat = 0;

                // amount and vat start at 0 and are passed by ref, so the procedure sets the
                // values read below. The row is only changed in memory and is not saved here.
                Adapter.CalculateExtraServiceCharge(rowAccFlightRevenue.AccFlightId, contractId, rowAccFlightRevenue.ServiceId, rowAccFlightRevenue.Quantity,
                    rowAccFlightRevenue.TotalMinute,  rowAccFlightRevenue.Rate, secondBlockCharge, ref amount, ref vat);

                // Value throws when the procedure gives back null, as it does when the contract
                // has no terms for the service.
                rowAccFlightRevenue.Amount = amount.Value;
                rowAccFlightRevenue.VAT = vat.Value;
            }
            catch (Exception ex) { throw new BLLException(ex.Message, ex); }
        }

        #region Select
        /// <summary>
        /// A serviceId of 0 or less is sent as "", and any other value as its decimal text.
        /// Example: 12 becomes "12" and 0 becomes "".
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public AccFlightRevenueDataTable GetByAccFlightId(int accFlightId, string serviceKind, int serviceId)
        {
            return Adapter.GetByAccFlightId(accFlightId, serviceKind, serviceId>0?serviceId.ToString():"");
        }
        #endregion
       

        #region Add
        /// <summary>
        /// The adapter takes one more text argument between remarks and adviceNote, and this method
        /// always passes "" for it.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Insert, true)]
        public AccFlightRevenueDataTable Add(int accFlightId, int serviceId, float quantity, string servingTime, DateTime fromTime, DateTime toTime,
            string fromTimeText, string toTimeText, decimal rate, decimal amount, decimal vat, string currency, string remarks, string adviceNote, 
            int servicePriceId, string capacity, string userId, int servingNo, bool hasDetail)
        {
            
            return Adapter.AddNew(accFlightId, serviceId, quantity, servingTime, fromTime, toTime, fromTimeText, toTimeText, rate, amount, vat, currency, remarks, "", adviceNote, 
                servicePriceId, capacity, userId, servingNo, hasDetail);
        }
        #endregion

        #region Update
        /// <summary>
        /// As in Add, the extra text argument after remarks is always "".
        /// </summary>
        public AccFlightRevenueDataTable Update(int accFlightRevenueId, int accFlightId, int serviceId, float quantity, string servingTime, DateTime fromTime, DateTime toTime,
            string fromTimeText, string toTimeText, decimal rate, decimal amount, decimal vat, string currency, string remarks, string adviceNote, 
            int servicePriceId, string capacity, string userId, int servingNo, bool hasDetail)
        {
            return Adapter.UpdateAccFlightRevenue(accFlightRevenueId, accFlightId, serviceId, quantity, servingTime, fromTime, toTime, fromTimeText, toTimeText, rate, amount, vat, currency, 
                remarks, "", adviceNote,
                servicePriceId, capacity, userId, servingNo, hasDetail);
        }

        [DataObjectMethod(DataObjectMethodType.Update, true)]
        public AccFlightRevenueDataTable UpdateAmount(int accFlightRevenueId, decimal rate, decimal amount, decimal vat, string currency,
            string remarks, int servicePriceId, string capacity, string userId)
        {
            return Adapter.UpdateAmount(accFlightRevenueId, rate, amount, vat, currency, remarks, servicePriceId, capacity, userId);
        }

        /// <summary>
        /// Inserts or updates the line for this flight, service and serving number. Each time
        /// string is parsed into a DateTime and also stored as its original text. The DateTime.Now
        /// starting values are overwritten before they are used. This method never prices the line:
        /// rate, amount and VAT are saved as 0.
        /// </summary>
        public AccFlightRevenueDataTable Save(int accFlightId, int serviceId, float quantity, string servingTime, string fromTime, string toTime,
            string remarks, string adviceNote, int servicePriceId, string capacity, string userId, int servingNo, bool hasDetail)
        {
            AccFlightRevenueDataTable dt = Adapter.GetByDetail(accFlightId, serviceId, servingNo);
            DateTime sFromTime = DateTime.Now;
            DateTime sToTime = DateTime.Now;
            string currency = "USD";
            sFromTime = DateAndString.TimeStringToDate(fromTime);
            sToTime = DateAndString.TimeStringToDate(toTime);
            // If a matching line exists, the first one is updated under its own id. A null table
            // or no rows falls through to Add.
            if(dt!=null)
                if (dt.Rows.Count > 0)
                {
                    AccFlightRevenueRow row = (AccFlightRevenueRow)dt.Rows[0];
                    
                    return Update(row.AccFlightRevenueId, accFlightId, serviceId, quantity, servingTime, sFromTime, sToTime,
                        fromTime, toTime, 0, 0, 0, currency, remarks, adviceNote, 
                        servicePriceId, capacity, userId, servingNo, hasDetail);
                }

            return Add(accFlightId, serviceId, quantity, servingTime, sFromTime, sToTime,
                fromTime, toTime, 0, 0, 0, currency, remarks, adviceNote,
                servicePriceId, capacity, userId, servingNo, hasDetail);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes through the adapter's DeleteByAccFlightId query for the given flight.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Delete, true)]
        public void DeleteByAccFlightId(int accFlightId)
        {
            Adapter.DeleteByAccFlightId(accFlightId);
        }
        #endregion
    }
}
