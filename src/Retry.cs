/*
 * Wraps ASL client calls in one shared Polly policy that retries on any exception or on a null or
 * unsuccessful response, logging each retry. ExecuteAndCapture keeps exceptions from escaping; the
 * last response, successful or not, is unwrapped and cast to the caller's response type, giving
 * null when the final attempt threw.
 */
using System;
using System.Threading.Tasks;
using ASL.Client;
using Polly;
using BRATAFEN.BL.Common.Classes;

namespace ASLClient
{
    internal static class Retry
    {
        internal static AxLog log = AxLog.Logger("ASLLog", true);

        /// <summary>
        /// Retry(2) allows up to three attempts in all: the first call plus two retries, numbered 1
        /// and 2 in the log.
        /// </summary>
        private static ISyncPolicy<ResultWithClient> RetryPolicy { get; } =
            Policy
                .Handle<Exception>()
                .OrResult<ResultWithClient>(result => result.Response == null || !result.Response.ResponseInfo.IsSuccess)
                .Retry(2,
                    (result, retryCount) =>
                    {
                        if (log == null) return;
                        // When the attempt threw there is no result, so the URL part of the
                        // message is empty.
                        log.Error($"Failed ASL.Client {result.Result?.Client.URL} retry#{retryCount}");
                        if (result.Exception != null)
                            log.Error($"Retry policy for ASL.Client caught exception on {retryCount} retry", result.Exception);
                        else if (result.Result?.Response == null)
                            log.Error($"Retry policy for ASL.Client got Response with null value on {retryCount} retry");
                        else log.Error(
                            $"Retry policy for ASL.Client got Response with no success on {retryCount} retry and message {result.Result?.Response?.ResponseInfo?.Message}");
                    });

        internal static void ClearCache<T>(ASLClientBase<T> client)
        {
            // The outcome is discarded; failures show only through the retry log.
            var _ = RetryPolicy.ExecuteAndCapture(() => new ResultWithClient(client, client.ClearCache()));
        }

        /// <summary>
        /// The as cast gives null when no response was captured or it is not a
        /// ServiceResponse&lt;T&gt;.
        /// </summary>
        internal static ASL.Abstract.ServiceResponse<T> Get<T>(ASLClientBase<T> client)
            => RetryPolicy.ExecuteAndCapture(() => new ResultWithClient(client, client.Get())).Outcome() as ASL.Abstract.ServiceResponse<T>;

        internal static ASL.Abstract.ServiceResponse<T> Get<T>(ASLClientBase<T> client, string language)
            => RetryPolicy.ExecuteAndCapture(() => new ResultWithClient(client, client.Get(language))).Outcome() as ASL.Abstract.ServiceResponse<T>;

        internal static ASL.Abstract.ServiceResponse<T> Post<T>(ASLClientBase<T> client)
            => RetryPolicy.ExecuteAndCapture(() => new ResultWithClient(client, client.Post())).Outcome() as ASL.Abstract.ServiceResponse<T>;

        /// <summary>Polly keeps a final handled (unsuccessful) response apart from a successful result.</summary>
        private static ASL.Abstract.Response Outcome(this PolicyResult<ResultWithClient> result)
            => (result.Result ?? result.FinalHandledResult)?.Response;

        /// <summary>
        /// Returns at once without a task to await; the callback runs on a pool thread after the
        /// retries finish and receives null if every attempt failed.
        /// </summary>
        internal static void GetAsync<T>(ASLClientBase<T> client, Action<ASL.Abstract.ServiceResponse<T>> registerResult)
            => Task.Run(() =>
            {
                var response = RetryPolicy
                        .ExecuteAndCapture(() => new ResultWithClient(client, client.Get()))
                        .Outcome()
                    as ASL.Abstract.ServiceResponse<T>;
                registerResult(response);
            });

        /// <summary>
        /// Pairs a response with the client that made it so the retry handler can log the client's
        /// URL.
        /// </summary>
        private class ResultWithClient
        {
            public ASL.Abstract.Response Response { get; }
            public ASL.Client.ASLClient Client { get; }

            public ResultWithClient(ASL.Client.ASLClient client, ASL.Abstract.Response response)
            {
                Client = client;
                Response = response;
            }
        }
    }
}
