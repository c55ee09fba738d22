/*
 * Holds an RPC failure's code, message and detail. ToString shows the code and message, and
 * FullErrorMessage appends the detail after a <br>.
 */
namespace api {
	public struct RpcError
	{
		//Error Code
		public long Code;

		//Human Readable Message
		public string Message;

		public string Error;

		public override string ToString()
		{
			return string.Format("Code: {0}, Message: {1}", Code, Message);
		}

		public string FullErrorMessage
		{
			get
			{
				return string.Format("Code: {0}, Message: {1}<br>Error: {2}", Code, Message, Error);
			}
		}
	}
}
