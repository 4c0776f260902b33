/*
 * Reads the contract-service rows for one contract and service pair, through a
 * ContractServiceTableAdapter that is created lazily.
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
    public class ContractServiceBLL
    {
        /// <summary>
        /// Created on the first read of Adapter and then reused on this instance.
        /// </summary>
        private ContractServiceTableAdapter _adapter = null;
        protected ContractServiceTableAdapter Adapter
        {
            get
            {
                if (_adapter == null)
                    _adapter = new ContractServiceTableAdapter();

                return _adapter;
            }
        }
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        public ContractServiceDataTable GetByDetail(int contractId, int serviceId)
        {
            return Adapter.GetByDetail(contractId, serviceId);
        }
    }

}
