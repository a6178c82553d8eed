// Stand-in for the Facebook SDK (a sign-in service): signs in at once with the permissions asked,
// answers the profile picture and feed shares, and prints app events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void FacebookDelegate<T>(T result);

	public enum HttpMethod
	{
		GET
	}

	public interface ILoginResult
	{
	}

	public interface IAccessTokenRefreshResult
	{
	}

	public interface IGraphResult
	{
		Texture2D Texture { get; }
	}

	public interface IShareResult
	{
		bool Cancelled { get; }
		string Error { get; }
		string PostId { get; }
	}

	class LoginResult : ILoginResult
	{
	}

	class AccessTokenRefreshResult : IAccessTokenRefreshResult
	{
	}

	class GraphResult : IGraphResult
	{
		public Texture2D Texture { get; set; }
	}

	class ShareResult : IShareResult
	{
		/// <summary>
		/// A share here is never cancelled and never has an error, while the SDK's share result
		/// reports what happened, such as the user closing the dialog.
		/// </summary>
		public bool Cancelled { get { return false; } }
		public string Error { get { return null; } }
		public string PostId { get; set; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string TokenString { get; internal set; }
		public string UserId { get; internal set; }
		public IEnumerable<string> Permissions { get; internal set; }
	}

	public static class FB
	{
		static readonly System.Random random = new System.Random();
		static int posts;

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void Init(InitDelegate onInitComplete)
		{
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete();
		}

		public static void ActivateApp()
		{
			Debug.Log("FB: ActivateApp");
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null)
		{
			Debug.Log("FB: LogAppEvent " + logEvent + (valueToSum.HasValue ? " " + valueToSum.Value : ""));
		}

		public static void LogPurchase(float amount)
		{
			Debug.Log("FB: LogPurchase " + amount);
		}

		/// <summary>
		/// Signs in as a new user with a new token and exactly the permissions asked.
		/// </summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			AccessToken.CurrentAccessToken = new AccessToken
			{
				TokenString = Guid.NewGuid().ToString("N"),
				UserId = random.Next(100000000, 999999999).ToString(),
				Permissions = new List<string>(permissions)
			};
			if (callback != null)
				callback(new LoginResult());
		}

		/// <summary>
		/// Only "/me/picture" answers, with a blank 48 by 48 texture; other paths get no texture.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			GraphResult result = new GraphResult();
			if (query == "/me/picture")
				result.Texture = new Texture2D(48, 48);
			if (callback != null)
				callback(result);
		}

		public static void FeedShare(string toId, Uri link, string name, string caption, string description, Uri picture, string source, FacebookDelegate<IShareResult> callback)
		{
			Debug.Log("FB: FeedShare " + link + " " + name + ": " + description);
			posts++;
			if (callback != null)
				callback(new ShareResult { PostId = "post_" + posts });
		}

		public static class Mobile
		{
			/// <summary>
			/// The current token is left as it is before the callback runs, whereas the SDK asks
			/// the service for a renewed token.
			/// </summary>
			public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback)
			{
				if (callback != null)
					callback(new AccessTokenRefreshResult());
			}
		}
	}

	public static class Utilities
	{
		public static string ToCommaSeparateList(IEnumerable<string> list)
		{
			return list == null ? string.Empty : string.Join(",", list);
		}
	}
}
