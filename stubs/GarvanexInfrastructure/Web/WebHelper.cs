// Stands in for the maker's infrastructure library: the web helper (Garvanex.Infrastructure.Web).
using System;
using System.Net;

namespace Garvanex.Infrastructure.Web
{
    public static class WebHelper
    {
        /// <summary>
        /// Creates the request and returns its response. Errors (no connection, an HTTP error
        /// status) are not caught: the WebException reaches the caller, whose message the
        /// activation wizard shows as the failure reason.
        /// </summary>
        public static WebResponse GetResponse(Func<WebRequest> createRequest)
        {
            return createRequest().GetResponse();
        }
    }
}
