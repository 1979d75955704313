/*
 * Describes a web request sent by iterating the enumerator from Send. It carries body and response
 * bytes, extra headers and an optional proxy, and reports the response bytes or an error string
 * through events.
 */
using System;
using System.Collections;

public interface IRestRequest {
    event RestErrorHandler OnError;
    event RestCompleteHandler OnCompleted;

    object Request { get; }

    RestAPI.Format Format { get; set; }
    bool ProxySupported { get; }

    byte[] SendData { get; set; }
    byte[] ResponseData { get; set; }

    void AddHeader(string name, string value);

    IEnumerator Send();

    void SetProxy(Uri uri);
}

public delegate void RestErrorHandler(IRestRequest sender, string error);
public delegate void RestCompleteHandler(IRestRequest sender, byte[] data);
