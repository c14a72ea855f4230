// Stand-in for the Facebook SDK for Unity (Facebook.Unity): a sign-in that signs in one test user
// (FB.TestUserId, from the FB_TEST_USER_ID setting) with the permissions asked for, or is cancelled when a
// test sets FB.Declines, and Graph API posts that are recorded in FB.Posts, not sent. A new scene signs out
// and clears the record.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IGraphResult : IResult { }
    public interface IShareResult : IResult { string PostId { get; } }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string UserId { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }

        internal AccessToken(string userId, IEnumerable<string> permissions) { UserId = userId; Permissions = permissions.ToList(); }
    }

    internal class Result : ILoginResult, IGraphResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }
        public AccessToken AccessToken { get; set; }
    }

    public static class FB
    {
        public static string TestUserId = Environment.GetEnvironmentVariable("FB_TEST_USER_ID") ?? "100000000000001";
        /// <summary>Graph API calls made: "METHOD path field=value ...".</summary>
        public static readonly List<string> Posts = new List<string>();
        /// <summary>Set by a test: the user cancels the sign-in.</summary>
        public static bool Declines;

        static FB() { EngineLoop.OnReset += () => { AccessToken.CurrentAccessToken = null; Posts.Clear(); Declines = false; }; }

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) { LogIn(permissions, callback); }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) { LogIn(permissions, callback); }

        /// <summary>The test user accepts, unless a test set Declines: the token holds what it held before and the permissions asked for.</summary>
        private static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (Declines) { callback?.Invoke(new Result { Cancelled = true, RawResult = "{\"cancelled\":true}" }); return; }
            var held = IsLoggedIn ? AccessToken.CurrentAccessToken.Permissions : Enumerable.Empty<string>();
            AccessToken.CurrentAccessToken = new AccessToken(TestUserId, held.Union(permissions ?? Enumerable.Empty<string>()));
            callback?.Invoke(new Result
            {
                AccessToken = AccessToken.CurrentAccessToken,
                RawResult = "{\"user_id\":\"" + TestUserId + "\",\"permissions\":\"" + string.Join(",", AccessToken.CurrentAccessToken.Permissions) + "\"}"
            });
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
        {
            var result = new Result();
            if (!IsLoggedIn) result.Error = "An active access token must be used to query information about the current user.";
            else
            {
                Posts.Add(method + " " + query + (formData == null ? "" : string.Concat(formData.fields.Select(f => " " + f.Key + "=" + f.Value))));
                result.RawResult = "{\"id\":\"" + Posts.Count + "\",\"post_id\":\"" + TestUserId + "_" + Posts.Count + "\"}";
            }
            callback?.Invoke(result);
        }
    }
}
