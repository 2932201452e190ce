namespace EVDANO.Hsp
{
    /// <summary>
    /// The result of a native request.
    /// </summary>
    public class HSPResult
    {
        public HSPResult(int code, string detail)
        {
            Code = code;
            Detail = detail;
        }

        /// The result code; 0 is success.
        public int Code { get; private set; }

        /// The description of the result.
        public string Detail { get; private set; }

        /// <summary>
        /// This method returns whether the request succeeded.
        /// </summary>
        public bool IsSuccess()
        {
            return Code == 0;
        }
    }
}
