/*
 * Supplies the HttpClient used for calls to the back-end API.
 */
using System.Net.Http;

namespace OHMS.Provider.Interface
{
    public interface IHttpClient
    {
        HttpClient GetClient();
    }
}
