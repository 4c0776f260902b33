/*
 * Looks up services by key or by service code, and lists services together with a flight's revenue
 * lines, mostly through a ServiceTableAdapter that is created lazily.
 */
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
    public class ServiceBLL
    {
        private ServiceTableAdapter _adapter;
        protected ServiceTableAdapter Adapter
        {
            get
            {
                if (_adapter == null)
                    _adapter = new ServiceTableAdapter();

                return _adapter;
            }
        }

        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public ServiceDataTable GetByKey(int serviceId)
        {
            return Adapter.GetByKey(serviceId);
        }

        /// <summary>
        /// Creates a new Sel_ServiceAndAccFlightRevenueTableAdapter on every call instead of going
        /// through Adapter.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public Sel_ServiceAndAccFlightRevenueDataTable GetAccFlightRevenue(string kind, int accFlightId, int mode)
        {
            return new Sel_ServiceAndAccFlightRevenueTableAdapter().GetData(kind, accFlightId, mode);
        }

        /// <summary>
        /// Returns the id of the first service that matches the code. It returns 0 when the table
        /// is null or empty, so 0 means not found.
        /// </summary>
        public int GetServiceId(string serviceCode)
        {
            ServiceDataTable dt = Adapter.GetByServiceCode(serviceCode);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    return ((ServiceRow)dt.Rows[0]).ServiceId;
                }
            }

            return 0;
        }
    }
}
