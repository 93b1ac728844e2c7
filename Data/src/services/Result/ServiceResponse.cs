namespace Data.services.Result
{
    /// <summary>
    /// Outcome of a service call. A struct, so delegates pass it by reference to the Prepare*
    /// helpers that fill it.
    /// </summary>
    public struct ServiceResponse
    {
        public bool Success { get; set; }
        public int StatusCode { get; set; }
        public string Message { get; set; }
        public object ResponseBody { get; set; }
    }
}
