// Stand-in for the push messaging SDK's FirebaseMessaging, as the game's scripts call it. A plain
// stand-in: no push service here, so TokenReceived and MessageReceived fire only when the host
// raises them with RaiseTokenReceived and RaiseMessageReceived.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Messaging
{
	public static class FirebaseMessaging
	{
		public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
		public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

		/// <summary>
		/// Not the SDK's: the host hands out a registration token, as the push service would.
		/// </summary>
		public static void RaiseTokenReceived (string token) {
			Debug.Log ("FirebaseMessaging: token received");
			EventHandler<TokenReceivedEventArgs> handler = TokenReceived;
			if (handler != null)
				handler (null, new TokenReceivedEventArgs (token));
		}

		/// <summary>
		/// Not the SDK's: the host delivers a message, as the push service would. A null from
		/// becomes "" and null data an empty map.
		/// </summary>
		public static void RaiseMessageReceived (string from, IDictionary<string, string> data) {
			Debug.Log ("FirebaseMessaging: message received");
			FirebaseMessage message = new FirebaseMessage (from ?? "", data ?? new Dictionary<string, string> ());
			EventHandler<MessageReceivedEventArgs> handler = MessageReceived;
			if (handler != null)
				handler (null, new MessageReceivedEventArgs (message));
		}
	}

	public class TokenReceivedEventArgs : EventArgs
	{
		public string Token { get; private set; }

		public TokenReceivedEventArgs (string token) {
			Token = token;
		}
	}

	public class MessageReceivedEventArgs : EventArgs
	{
		public FirebaseMessage Message { get; private set; }

		public MessageReceivedEventArgs (FirebaseMessage message) {
			Message = message;
		}
	}

	public class FirebaseMessage
	{
		public string From { get; private set; }
		public IDictionary<string, string> Data { get; private set; }

		public FirebaseMessage (string from, IDictionary<string, string> data) {
			From = from;
			Data = data;
		}
	}
}
