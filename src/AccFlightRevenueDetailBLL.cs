/*
 * Inserts detail rows for each serving under a revenue line, through an
 * AccFlightRevenueDetailTableAdapter that is created lazily.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;
using RevenueDAL.RevenueTableAdapters;
using System.ComponentModel;
using RevenueDAL.Revenue;
using Utilities;

namespace RevenueBLL
{
    [System.ComponentModel.DataObject]
    public class AccFlightRevenueDetailBLL
    {
        private AccFlightRevenueDetailTableAdapter _AccFlightRevenueDetailAdapter = null;
        protected AccFlightRevenueDetailTableAdapter Adapter
        {
            get
            {
                if (_AccFlightRevenueDetailAdapter == null)
                    _AccFlightRevenueDetailAdapter = new AccFlightRevenueDetailTableAdapter();

                return _AccFlightRevenueDetailAdapter;
            }
        }


        #region Add
        [DataObjectMethod(DataObjectMethodType.Insert, true)]
        public AccFlightRevenueDetailDataTable Add(int accFlightRevenueId, int servingNo, string from, string to, int quantity, string remarks, string adviceNote, string servingTime)
        {
            
            // The adapter takes adviceNote before remarks, which is the reverse of this method's
            // parameter order, and the call follows the adapter's order.
            return Adapter.AddNew(accFlightRevenueId, servingNo, from, to, quantity, adviceNote,remarks, servingTime);
        }
        #endregion
    }
}
