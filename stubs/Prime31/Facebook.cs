// Stand-in for Prime31's Facebook plug-in (plain: an in-memory sign-in and score store; prints "[facebook] ...").
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public enum FacebookSessionDefaultAudience { Everyone }

    /// <summary>
    /// Sign-in: login always succeeds and every permission asked for is granted. The answers arrive
    /// on a later frame through FacebookManager's events, as real answers do.
    /// </summary>
    public static class FacebookCombo
    {
        static bool sessionValid;
        static List<object> permissions = new List<object>();

        /// <summary>
        /// Starts a run of the stand-in, which keeps nothing from the one before: logged out, no
        /// permissions, no score, no listeners. Creates the FacebookManager object that delivers
        /// the answers, if there is none.
        /// </summary>
        public static void init()
        {
            Debug.Log("[facebook] init");
            sessionValid = false;
            permissions.Clear();
            Facebook.instance.score = 0;
            FacebookManager.Create();
            FacebookManager.Clear();
        }

        public static bool isSessionValid()
        {
            Debug.Log("[facebook] session valid: " + sessionValid);
            return sessionValid;
        }

        public static void loginWithReadPermissions(string[] readPermissions)
        {
            Debug.Log("[facebook] login asking for " + string.Join(", ", readPermissions));
            FacebookManager.Later(delegate
            {
                sessionValid = true;
                Grant(readPermissions);
                Debug.Log("[facebook] session opened");
                FacebookManager.SessionOpened();
            });
        }

        public static void reauthorizeWithPublishPermissions(string[] publishPermissions, FacebookSessionDefaultAudience audience)
        {
            Debug.Log("[facebook] reauthorize asking for " + string.Join(", ", publishPermissions) + " (" + audience + ")");
            FacebookManager.Later(delegate
            {
                Grant(publishPermissions);
                Debug.Log("[facebook] reauthorization succeeded");
                FacebookManager.ReauthorizationSucceeded();
            });
        }

        static void Grant(string[] asked)
        {
            foreach (string permission in asked)
            {
                if (!permissions.Contains(permission))
                    permissions.Add(permission);
            }
        }

        /// <summary>
        /// The permissions granted so far (none before a login).
        /// </summary>
        public static List<object> getSessionPermissions()
        {
            Debug.Log("[facebook] permissions: " + string.Join(", ", permissions));
            return new List<object>(permissions);
        }

        /// <summary>
        /// Prints the post; the player posts it, so the success event follows.
        /// </summary>
        public static void showFacebookShareDialog(Dictionary<string, object> options)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> option in options)
                lines.Add(option.Key + ": " + option.Value);
            Debug.Log("[facebook] share dialog: " + string.Join(" | ", lines));
            FacebookManager.Later(delegate
            {
                Debug.Log("[facebook] shared");
                FacebookManager.ShareDialogSucceeded();
            });
        }
    }

    /// <summary>
    /// Delivers the stand-in's answers: each is sent from the Update of a frame after the one in
    /// which it was asked for.
    /// </summary>
    public class FacebookManager : MonoBehaviour
    {
        public static event System.Action sessionOpenedEvent;
        public static event System.Action reauthorizationSucceededEvent;
        public static event System.Action<Dictionary<string, object>> shareDialogSucceededEvent;

        static FacebookManager instance;
        List<KeyValuePair<int, System.Action>> answers = new List<KeyValuePair<int, System.Action>>();

        internal static void Create()
        {
            if (instance == null)
                instance = new GameObject("FacebookManager").AddComponent<FacebookManager>();
        }

        internal static void Clear()
        {
            sessionOpenedEvent = null;
            reauthorizationSucceededEvent = null;
            shareDialogSucceededEvent = null;
            instance.answers.Clear();
        }

        internal static void Later(System.Action answer)
        {
            Create();
            instance.answers.Add(new KeyValuePair<int, System.Action>(Time.frameCount, answer));
        }

        internal static void SessionOpened()
        {
            if (sessionOpenedEvent != null)
                sessionOpenedEvent();
        }

        internal static void ReauthorizationSucceeded()
        {
            if (reauthorizationSucceededEvent != null)
                reauthorizationSucceededEvent();
        }

        internal static void ShareDialogSucceeded()
        {
            if (shareDialogSucceededEvent != null)
                shareDialogSucceededEvent(new Dictionary<string, object>());
        }

        void Update()
        {
            List<KeyValuePair<int, System.Action>> due = answers.FindAll(answer => answer.Key < Time.frameCount);
            answers.RemoveAll(answer => answer.Key < Time.frameCount);
            foreach (KeyValuePair<int, System.Action> answer in due)
                answer.Value();
        }
    }

    /// <summary>
    /// Scores: the stand-in keeps the signed-in player's ("Player") score; "me/scores" and the
    /// app's "/APP/scores" both answer with that one entry.
    /// </summary>
    public class Facebook
    {
        public static readonly Facebook instance = new Facebook();

        internal long score;

        public void postScore(int newScore, System.Action<bool> completionHandler)
        {
            Debug.Log("[facebook] post score " + newScore);
            FacebookManager.Later(delegate
            {
                score = newScore;
                completionHandler(true);
            });
        }

        public void graphRequest(string path, System.Action<string, object> completionHandler)
        {
            graphRequest(path, HTTPVerb.GET, completionHandler);
        }

        /// <summary>
        /// Answers a path ending in "scores" with {"data": [{"user": {"id", "name"}, "score": long}]};
        /// any other path gets an error.
        /// </summary>
        public void graphRequest(string path, HTTPVerb verb, System.Action<string, object> completionHandler)
        {
            Debug.Log("[facebook] graph request " + verb + " " + path);
            FacebookManager.Later(delegate
            {
                if (!path.EndsWith("scores"))
                {
                    completionHandler("unknown path " + path, null);
                    return;
                }
                JsonObject user = new JsonObject();
                user["id"] = "1";
                user["name"] = "Player";
                JsonObject entry = new JsonObject();
                entry["user"] = user;
                entry["score"] = score;
                JsonArray data = new JsonArray();
                data.Add(entry);
                JsonObject result = new JsonObject();
                result["data"] = data;
                completionHandler(null, result);
            });
        }
    }
}
