/*
 * Treats a remote service as online only when its Status equals Connected; every other status
 * counts as offline.
 */
using System;
using SolmeTor.Core.Foundation.Enums;

namespace SolmeTor.Core.Foundation.Services.Extensions
{
    public static class RemoteServiceExtension
    {
        public static Boolean IsOnline<TRemoteSystemLocation>(this IRemoteService<TRemoteSystemLocation> service)
        {
            return service.Status == RemoteStatus.Connected;
        }
    }
}
