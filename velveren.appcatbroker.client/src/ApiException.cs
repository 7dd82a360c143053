namespace velveren.appcatbroker.client {
    using System = global::System;

    /// <summary>
    /// A response outside 2xx: its status code and its body as received.
    /// </summary>
    public partial class ApiException : System.Exception {
        public int StatusCode { get; private set; }

        public string Response { get; private set; }

        public ApiException(string message, int statusCode, string response, System.Exception innerException)
            : base(message + "\n\nStatus: " + statusCode + "\nResponse: \n" + response, innerException) {
            StatusCode = statusCode;
            Response = response;
        }
    }

    /// <summary>
    /// A response outside 2xx whose body was read as TResult.
    /// </summary>
    public partial class ApiException<TResult> : ApiException {
        public TResult Result { get; private set; }

        public ApiException(string message, int statusCode, string response, TResult result, System.Exception innerException)
            : base(message, statusCode, response, innerException) {
            Result = result;
        }
    }
}
