/*
 * Converts RemoteStatus to and from display text, writing PendingReconnection with a space and
 * using the member name for every other value.
 */
using System;

namespace SolmeTor.Core.Foundation.Enums
{
	public static class RemoteStatusExtension
	{
		public static String ToStringValue(this RemoteStatus status)
		{
			switch (status)
			{
				case RemoteStatus.PendingReconnection:
					return "Pending Reconnection";

				default:
					return status.ToString();
			}
		}

		public static RemoteStatus FromStringValue(String status)
		{
			// Null, and any text that Enum.TryParse rejects, fall back to Disconnected. The spaced
			// form must match exactly, including case.
			if (status == null) return RemoteStatus.Disconnected;
			if (status.Equals("Pending Reconnection")) return RemoteStatus.PendingReconnection;

			RemoteStatus theStatus;
			if (Enum.TryParse<RemoteStatus>(status, out theStatus)) return theStatus;

			return RemoteStatus.Disconnected;
		}
	}
}
