using System;
using System.Net.Http;
using Microsoft.Extensions.Configuration;
using OHMS.Provider.Interface;

namespace OHMS.Provider.Helpers
{
    /// <summary>
    /// Gives a new HttpClient for each call, based at the ApiBaseUrl setting; the clients share one
    /// handler, so their connections are pooled.
    /// </summary>
    public class ApiHttpClient : IHttpClient
    {
        private static readonly HttpMessageHandler Handler = new SocketsHttpHandler();
        private readonly Uri _baseAddress;

        public ApiHttpClient(IConfiguration configuration)
        {
            _baseAddress = new Uri(configuration["ApiBaseUrl"]);
        }

        public HttpClient GetClient()
        {
            return new HttpClient(Handler, false) { BaseAddress = _baseAddress };
        }
    }
}
