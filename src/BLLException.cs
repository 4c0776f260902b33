/*
 * An application exception that carries a numeric error code along with its message and an
 * optional inner exception.
 */
using System;

namespace RevenueBLL
{
	public class BLLException : ApplicationException
	{
		/// <summary>
		/// Stays 500 unless a constructor sets a code. AccFlightBLL.CheckAndDelete uses -1 and -2.
		/// </summary>
		private long mErrorCode = 500;

        public BLLException(long errorcode)
            : base("")
        {
            mErrorCode = errorcode;
        }
		public BLLException(string message): base(message)
		{
		}		

		public BLLException(string message, long errorcode): base(message)
		{
			mErrorCode = errorcode;
		}

		public BLLException(string message, System.Exception inner): base(message, inner)
		{
		}		

		public BLLException(string message, System.Exception inner, long errorcode): base(message, inner)
		{
			mErrorCode = errorcode;
		}

		public long ErrorCode
		{
			get
			{
				return mErrorCode;
			}
		}
	}
}
