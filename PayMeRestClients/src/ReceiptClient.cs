/*
 * Wraps a payment service's receipt operations as REST calls: create a receipt for an amount, send
 * it by SMS, cancel it, check its state and fetch it. Each method builds a POST request and fills
 * the JSON body through a chained BodyBuilder, using a ReceiptsMethod value and a BodyParams
 * object. It then runs the request through the RestClient and Logger inherited from
 * BasePayMeClient and reads one field of the PayMeResponse result. The methods keep no state of
 * their own between calls and share only the inherited client and logger.
 */
using System;
using LogManager;
using RestSharp;
using PayMeRestClients.Extensions;
using PayMeRestClients.Enums;
using PayMeRestClients.Helpers;
using PayMeRestClients.Models;

namespace PayMeRestClients
{
    /// <summary>
    /// Every call posts to the single "api" resource and differs only by the method name in the
    /// body. Failures are logged and turned into an Error receipt, Error state or false instead of
    /// being thrown.
    /// </summary>
    public class ReceiptClient : BasePayMeClient, IReceiptClient
    {
        #region CONSTANTS

        /// <summary>
        /// All five operations use this one resource path, so the ReceiptsMethod in the body is
        /// what selects the operation on the service side.
        /// </summary>
        private const string URI_PATH_API = "api";

        #endregion

        public ReceiptClient()
        {
        }

        /// <summary>
        /// The decimal amount is sent to the service as an int count of hundredths, and the order
        /// id fills every account field.
        /// </summary>
        public Receipt CreateReceipt(string orderId, decimal amount)
        {
            try
            {
                var request = new RestRequest
                {
                    Resource = URI_PATH_API,
                    Method = Method.POST
                };

                // The decimal-to-int cast truncates toward zero, so 12.345 becomes 1234.5 and then
                // 1234. A value too large for int throws OverflowException, which the catch turns
                // into an Error receipt. The same orderId fills OrderId, LoanId and PaymentId.
                var body = new BodyBuilder()
                    .SetMethod(ReceiptsMethod.Create)
                    .SetParams(new BodyParams
                    {
                        Amount = (int)(amount * 100),
                        Account = new Account
                        {
                            OrderId = orderId,
                            LoanId = orderId,
                            PaymentId = orderId,
                        }
                    })
                    .GetBody();

                request.AddJsonBody(body);
                var response = RestClient.Execute<PayMeResponse>(request, Logger);
                // A response with no Data throws here and ends up as an Error receipt from the
                // catch block.
                return response.Data.Result.Receipt;
            }
            catch (Exception e)
            {
                // The exception is logged before the fallback receipt is built, so the failure
                // stays visible even though the caller only gets a value back.
                Logger.Error(e, e.Message);
                // HResult and the exception message stand in for a service error code and text.
                return new Receipt
                {
                    State = ReceiptState.Error,
                    Error = new PayMeError
                    {
                        Code = e.HResult,
                        Message = e.Message
                    }
                };
            }
        }

        /// <summary>
        /// Returns the service's Success flag. False covers both a refusal by the service and any
        /// local or transport failure, and callers cannot tell these apart.
        /// </summary>
        public bool SendSmsInvoice(string receiptId, string phone)
        {
            try
            {
                var request = new RestRequest
                {
                    Resource = URI_PATH_API,
                    Method = Method.POST
                };

                // Only the receipt id and the phone are sent. The phone string is passed exactly
                // as given, with no formatting or check here.
                var body = new BodyBuilder()
                    .SetMethod(ReceiptsMethod.Send)
                    .SetParams(new BodyParams
                    {
                        Id = receiptId,
                        Phone = phone
                    })
                    .GetBody();

                request.AddJsonBody(body);
                var response = RestClient.Execute<PayMeResponse>(request, Logger);
                // Any exception, including a missing result, is reported as false.
                return response.Data.Result.Success;
            }
            catch (Exception e)
            {
                Logger.Error(e, e.Message);
                return false;
            }
        }

        /// <summary>
        /// Sends the receipt id with the Cancel method and returns the receipt as the service
        /// reports it after the call.
        /// </summary>
        public Receipt CancelReceipt(string receiptId)
        {
            try
            {
                var request = new RestRequest
                {
                    Resource = URI_PATH_API,
                    Method = Method.POST
                };

                var body = new BodyBuilder()
                    .SetMethod(ReceiptsMethod.Cancel)
                    .SetParams(new BodyParams
                    {
                        Id = receiptId,
                    })
                    .GetBody();

                request.AddJsonBody(body);
                var response = RestClient.Execute<PayMeResponse>(request, Logger);
                // With no Data this returns null rather than an Error receipt, so callers must
                // handle both.
                return response.Data?.Result.Receipt;
            }
            catch (Exception e)
            {
                Logger.Error(e, e.Message);
                return new Receipt
                {
                    State = ReceiptState.Error,
                    Error = new PayMeError
                    {
                        Code = e.HResult,
                        Message = e.Message
                    }
                };
            }
        }

        /// <summary>
        /// Returns only the state from the result, not the whole receipt; GetReceipt returns the
        /// full object for the same id.
        /// </summary>
        public ReceiptState CheckReceipt(string receiptId)
        {
            try
            {
                // Thrown inside the try, so a null id is reported as ReceiptState.Error, not as an
                // exception.
                if (receiptId == null)
                    throw new ArgumentNullException(nameof(receiptId));

                var request = new RestRequest
                {
                    Resource = URI_PATH_API,
                    Method = Method.POST
                };

                var body = new BodyBuilder()
                    .SetMethod(ReceiptsMethod.Check)
                    .SetParams(new BodyParams
                    {
                        Id = receiptId,
                    })
                    .GetBody();

                request.AddJsonBody(body);
                var response = RestClient.Execute<PayMeResponse>(request, Logger);
                // Unlike CancelReceipt and GetReceipt, there is no null-conditional here, so a
                // response without Data throws and is reported as ReceiptState.Error.
                return response.Data.Result.State;
            }
            catch (Exception e)
            {
                Logger.Error(e, e.Message);
                return ReceiptState.Error;
            }
        }

        /// <summary>
        /// Builds the same request shape as CancelReceipt and CheckReceipt, differing only in
        /// ReceiptsMethod.Get.
        /// </summary>
        public Receipt GetReceipt(string receiptId)
        {
            try
            {
                var request = new RestRequest
                {
                    Resource = URI_PATH_API,
                    Method = Method.POST
                };

                var body = new BodyBuilder()
                    .SetMethod(ReceiptsMethod.Get)
                    .SetParams(new BodyParams
                    {
                        Id = receiptId,
                    })
                    .GetBody();

                request.AddJsonBody(body);
                var response = RestClient.Execute<PayMeResponse>(request, Logger);
                // Like CancelReceipt, this can return null as well as an Error receipt.
                return response.Data?.Result.Receipt;
            }
            catch (Exception e)
            {
                Logger.Error(e, e.Message);
                return new Receipt
                {
                    State = ReceiptState.Error,
                    Error = new PayMeError
                    {
                        Code = e.HResult,
                        Message = e.Message
                    }
                };
            }
        }
    }
}
