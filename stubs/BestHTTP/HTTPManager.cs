// Stand-in for the BestHTTP client (not to be had here): a real GET in the background whose
// callback comes on the main loop in a later frame, with a null response on failure.
using System;
using System.Text;
using UnityEngine;

namespace BestHTTP
{
    public delegate void OnRequestFinishedDelegate(HTTPRequest request, HTTPResponse response);

    public class HTTPRequest
    {
    }

    public class HTTPResponse
    {
        public byte[] Data;

        public string DataAsText { get { return Encoding.UTF8.GetString(Data); } }
    }

    public static class HTTPManager
    {
        public static HTTPRequest SendRequest(string url, OnRequestFinishedDelegate callback)
        {
            HTTPRequest request = new HTTPRequest();
            Http.Get(url, bytes => Engine.Post(() => callback(request, bytes == null ? null : new HTTPResponse { Data = bytes })));
            return request;
        }
    }
}
