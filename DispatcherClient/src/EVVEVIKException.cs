/*
 * Exception that carries an EVVEVIKExceptionCode, read through ErrorCode, and a result string. The
 * parameterless constructor leaves the code at its default value.
 */
using System;
using System.Windows.Forms;

namespace DispatcherClient
{
	public class EVVEVIKException : Exception
	{
		private EVVEVIKExceptionCode _ErrorCode;

		private string _result = string.Empty;
		public EVVEVIKException()
		{
		}
		public EVVEVIKException(EVVEVIKExceptionCode code, string result)
		{
			this._ErrorCode = code;
			this._result = result;
		}

		public EVVEVIKExceptionCode ErrorCode 
		{
			get
			{
				return _ErrorCode;
			}
		}
	}
}
