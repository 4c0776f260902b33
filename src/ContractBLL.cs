/*
 * Finds the contracts for an accounting flight. It loads the record through AccFlightBLL, takes
 * the carrier from the arrival flight number or else the departure number, and queries contracts
 * by that carrier and a date. GetContractId reduces the result to the first contract's id, or 0.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using RevenueDAL.RevenueTableAdapters;
using System.ComponentModel;
using Utilities;
using RevenueDAL.Revenue;

namespace RevenueBLL
{
    [System.ComponentModel.DataObject]
    public class ContractBLL
    {
        private ContractTableAdapter _contractAdapter = null;
        protected ContractTableAdapter Adapter
        {
            get
            {
                if (_contractAdapter == null)
                    _contractAdapter = new ContractTableAdapter();

                return _contractAdapter;
            }
        }

        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public ContractDataTable GetByCarrier(string carrier, DateTime date)
        {
            return Adapter.GetByCarrier(carrier, date);
        }

        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public ContractDataTable GetByFlight(int accFlightId)
        {
            AccFlightDataTable dt = new AccFlightBLL().GetById(accFlightId);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    AccFlightRow row = (AccFlightRow)dt.Rows[0];
                    // A carrier that is blank after trimming means the arrival number gave none,
                    // so the departure number is tried next.
                    string carrier = FlightUtils.GetCarrier(row.ArrFlightNo);
                    if (carrier.Trim() == "")
                        carrier = FlightUtils.GetCarrier(row.DepFlightNo);

                    if (carrier.Trim() != "")
                        return GetByCarrier(carrier, row.ArrFlightDate == Constants.NULL_DATE ? row.DepFlightDate : row.ArrFlightDate);
                }
            }

            // Null is returned when the record does not exist or neither flight number yields a
            // carrier.
            return null;
        }

        public int GetContractId(int accFlightId)
        {
            ContractDataTable dt = GetByFlight(accFlightId);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    ContractRow row = (ContractRow)dt.Rows[0];
                    return row.ContractID;
                }
            }

            // 0 stands for no contract: GetByFlight returned null or no rows. When there are
            // several rows, the first one wins.
            return 0;
        }
    }
}
