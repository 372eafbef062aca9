/*
 * Signs each outgoing Click request. It hashes the current Unix time in seconds followed by the
 * secret key with SHA-1, then sends the merchant user id, the hex digest and the same timestamp in
 * one header, so the server can rebuild the digest from the timestamp it receives.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using RestSharp;
using RestSharp.Authenticators;

namespace ClickRestClients
{
    /// <summary>
    /// Adds the Auth header "merchant user id:sha1(timestamp + secret key):timestamp" to each
    /// request, with the current Unix time as the timestamp.
    /// </summary>
    public class ClickAuthenticator : IAuthenticator
    {
        private const string AUTH_HEADER_NAME = "Auth";

        private readonly int _merchantUserId;
        private readonly string _secretKey;

        public ClickAuthenticator(int merchantUserId, string secretKey)
        {
            _merchantUserId = merchantUserId;
            _secretKey = secretKey;
        }

        public void Authenticate(IRestClient client, IRestRequest request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));

            var timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            using var sha1 = SHA1.Create();
            var digest = sha1.ComputeHash(Encoding.UTF8.GetBytes(timestamp + _secretKey));
            // Each byte of the digest becomes two lowercase hex digits, so the signature is always
            // 40 characters long.
            var signature = string.Concat(digest.Select(b => b.ToString("x2")));

            request.AddHeader(AUTH_HEADER_NAME, $"{_merchantUserId}:{signature}:{timestamp}");
        }
    }
}
