using System;
using System.Collections.Generic;

// The outcome of a server request: the parsed reply, or the exception when the request failed.
public class ApiResult
{
    public Exception exception;
    public Dictionary<string, object> jsonData;
}
