/*
 * Connects the game to Facebook through the Prime31 plugin. It logs in with read permission, asks
 * for publish permission, posts the player's score, opens the share dialog, and reads scores back
 * for the leaderboard. Posting runs as a chain of one-shot handlers held in static fields: session
 * opened, then reauthorize, then postScore, then PostScoreCallBack, GetMyScore,
 * OnGetScoreComplete, GetLeaderBoard and OnLeaderboardComplete, which hands names and scores to
 * LeaderboardsScript. BestScore, CurrentId and Username are static state shared along that chain.
 * The component registers itself as Instance in OnEnable and is kept across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;
public class AJFacebook : MonoBehaviour {


    /// <summary>
    /// PostScore overwrites this with the score being posted. OnGetScoreComplete only ever raises
    /// it from the server value.
    /// </summary>
    public static int BestScore = 0;
    /// <summary>
    /// The handlers are stored so that the same delegate instance can later be unsubscribed. A
    /// fresh lambda would not match the one already attached.
    /// </summary>
    static System.Action OnLoginSuccessAction;
    static System.Action OnLoginToPostAction;
    static System.Action OnPublishGrantedAction;
    static System.Action<Dictionary<string, object>> OnDialogCompletion;
	public static string CurrentId = string.Empty;
	public static string Username = string.Empty;

    public static AJFacebook Instance;
    /// <summary>
    /// The plugin is initialised here, before any of the public methods can call FacebookCombo.
    /// Instance is reassigned on every enable.
    /// </summary>
    void OnEnable() {
        FacebookCombo.init();
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }


    // LOGS INTO FACEBOOK
    public void LoginIntoFacebook() { 
        // With an open session, the login is skipped and only publish permission is requested. No
        // handler runs afterwards, so nothing is posted from this path.
        if (FacebookCombo.isSessionValid())
        {
            string[] permissions = new string[]{ "publish_actions"};
            FacebookCombo.reauthorizeWithPublishPermissions(permissions, FacebookSessionDefaultAudience.Everyone);
        }
        else
        {
            string[] permissions = new string[] { "email" };
            FacebookCombo.loginWithReadPermissions(permissions);
            // One handler at a time, which removes itself when the session opens.
            FacebookManager.sessionOpenedEvent -= OnLoginSuccessAction;
            OnLoginSuccessAction = () =>
            {
                FacebookManager.sessionOpenedEvent -= OnLoginSuccessAction;
                string[] permissions2 = new string[] { "publish_actions" };

                FacebookCombo.reauthorizeWithPublishPermissions(permissions2, FacebookSessionDefaultAudience.Everyone);

            };
            FacebookManager.sessionOpenedEvent += OnLoginSuccessAction;
            
        }
    }

    //POST SCORE TO FACEBOOK
    public void PostScore(int ScoreToPost, int SingleLevelScore, int Level) {
        // This sets the plugin's JSON option before any request is made. The result handlers below
        // cast what they receive to Prime31.JsonObject and JsonArray.
        Json.useSimpleJson = true;
        bool userLoggedIn = FacebookCombo.isSessionValid();
        // BestScore takes the posted score at once, before the post has been sent or confirmed.
        BestScore = ScoreToPost;
        Debug.Log("CHECKING IF LOGGED IN");
        if (userLoggedIn) {
            Debug.Log("WAS LOGGED IN");
            List<object> permissions = FacebookCombo.getSessionPermissions();
            // The list is only counted here. A valid session that reports zero permissions is
            // treated as logged out, which forces the full login path below.
            int perms = 0;
            foreach (object perm in permissions) {
                perms++;
            }
            if (perms == 0) {
                userLoggedIn = false;
                Debug.Log("DIDN'T KNOW PERMISSIONS, LOGGING IN AGAIN");
            }
        }
        if (!userLoggedIn) {
            Debug.Log("WASNT LOGGED IN, LOGGING IN");

            string[] permissions = new string[] { "email" };
            // Handlers are attached before loginWithReadPermissions so the open event cannot fire
            // ahead of them; each replaces one still waiting and removes itself when it runs, so
            // only the latest score is posted, once.
            FacebookManager.sessionOpenedEvent -= OnLoginToPostAction;
            OnLoginToPostAction = () =>
            {
                FacebookManager.sessionOpenedEvent -= OnLoginToPostAction;
                Debug.Log("LOGIN SUCCEED, GETTING EXTRA PERMISSIONS");
                FacebookManager.reauthorizationSucceededEvent -= OnPublishGrantedAction;
                OnPublishGrantedAction = () => {
                    FacebookManager.reauthorizationSucceededEvent -= OnPublishGrantedAction;
                    Debug.Log("REAUTHORIZATION DONE");
                    // ScoreToPost is captured by the lambda, so the score from this call is posted
                    // even though the post runs after two asynchronous steps.
                    Facebook.instance.postScore(ScoreToPost, PostScoreCallBack);
                };
                FacebookManager.reauthorizationSucceededEvent += OnPublishGrantedAction;
                string[] permissions2 = new string[] { "publish_actions" };

                FacebookCombo.reauthorizeWithPublishPermissions(permissions2, FacebookSessionDefaultAudience.Everyone);
            };
            FacebookManager.sessionOpenedEvent += OnLoginToPostAction;
            FacebookCombo.loginWithReadPermissions(permissions);
            return;
        }
        Debug.Log("LOGGED IN, CHECKING FOR THE PERMISSIONS");
        
        List<object> permissionsList = FacebookCombo.getSessionPermissions();
        Debug.Log("GOT THE PERMISSIONS, LOOPING");

        // This is an exact, case-sensitive string match on each reported permission. The loop does
        // not stop early, and a duplicate entry changes nothing.
        bool permissionFound = false;
        foreach (object o in permissionsList) {
            string permission = o.ToString();
            Debug.Log("CHECKING: " + permission);
            if (permission == "publish_actions") {
                permissionFound = true;
            }
        
        }
        if (permissionFound) {

            Debug.Log("HAD THE PERMISSIONS, POSTING SCORES");
            Facebook.instance.postScore( ScoreToPost,PostScoreCallBack );
        }
        else {
            Debug.Log("DIDNT HAVE PERMISSIONS, GETTING PERMISSIONS AND THEN POSTING SCORE");
            // Attached before the reauthorize call so a success reported at once is not missed;
            // it replaces one still waiting and removes itself when it runs.
            FacebookManager.reauthorizationSucceededEvent -= OnPublishGrantedAction;
            OnPublishGrantedAction = () =>
            {
                FacebookManager.reauthorizationSucceededEvent -= OnPublishGrantedAction;
                Debug.Log("PERMISSIONS GRANTED, POSTING SCORE");
                Facebook.instance.postScore(ScoreToPost, PostScoreCallBack);
            };
            FacebookManager.reauthorizationSucceededEvent += OnPublishGrantedAction;
            string[] permissions = new string[] { "publish_actions" };

            FacebookCombo.reauthorizeWithPublishPermissions(permissions, FacebookSessionDefaultAudience.Everyone);
        
        }
        
    }
    /// <summary>
    /// The result is only logged. GetMyScore runs whether the post succeeded or failed, so the
    /// leaderboard is refreshed either way.
    /// </summary>
    public void PostScoreCallBack(bool result) {
        Debug.Log("POSTING SCORE RESULT: " + result);
        GetMyScore();
    }



    //SHARE SCORE TO FACEBOOK
    public void ShareScoreToFacebook(int Score, int Level)
    {
        // Only logs; it replaces the handler of an earlier share.
        FacebookManager.shareDialogSucceededEvent -= OnDialogCompletion;
        OnDialogCompletion = (Dictionary<string, object> x) =>
        {
            Debug.Log("DIALOG COMPLETED");
        };
        FacebookManager.shareDialogSucceededEvent += OnDialogCompletion;
        Debug.Log("SHARING THE POST");

        Dictionary<string, object> options = new Dictionary<string,object>(){
            {"link", "http://www.janitorgame.example/?id=angry_janitors"},
            {"name", "Angry Janitors"},
            {"description", "I just got " + Score.ToString() + " points in level " + Level.ToString() + ", can you beat my score?"}
        };
        FacebookCombo.showFacebookShareDialog(options);
    }





    #region Leaderboards
    public void GetLeaderBoard() {

        // This is a Graph request for the app's scores, and its reply goes to
        // OnLeaderboardComplete.
        Facebook.instance.graphRequest("/YOUR_FACEBOOK_APP_ID/scores", OnLeaderboardComplete);

    }

    /// <summary>
    /// An error, a null result or an unexpected shape each log a message and return before
    /// GiveEntries. In those cases the leaderboard keeps whatever it showed before.
    /// </summary>
    void OnLeaderboardComplete(string error, object result) {
        Debug.Log("LEADERBOARDS DATA GATHERING");
        if (error != null) {
            Debug.LogError("ERROR");
            Debug.LogError(error);
            return;
        }
        if (result == null) {
            Debug.LogWarning("RESULTS ARE NULL!");
            return;
            
        }
        
        Prime31.JsonObject dataDict = result as Prime31.JsonObject;
        if (dataDict == null) {
            Debug.LogWarning("CASTING IS NULL, THIS IS NOT A DICTIONARY");
            return;
        }
        if (!dataDict.ContainsKey("data")) {
            Debug.LogWarning("DICTIONARY DOESNT CONTAIN DATA KEY");
            return;
        }
        Prime31.JsonArray scoreData = dataDict["data"] as Prime31.JsonArray;
        if (scoreData == null) {
            Debug.LogWarning("SCORE DATA IS NOT AN ARRAY LIST!");
            return;
        }

        int scoreLines = scoreData.Count;
        Debug.Log(scoreLines);

        List<string> Name = new List<string>();
        List<string> Score = new List<string>();
        

        // Entries are passed in the order the service returned them, with no sorting here.
        for (int i = 0; i < scoreLines; i++)
        {
            Debug.Log("ITERATING NUMBER: "+i);
            
            Prime31.JsonObject scoreObject = scoreData[i] as Prime31.JsonObject;
            Prime31.JsonObject user = scoreObject["user"] as Prime31.JsonObject;
            // The boxed score is unboxed as long and then widened to double. The unbox only
            // succeeds if the parser produced a long.
            double points = (long)scoreObject["score"];
            string id = user["id"] as string;
            string name = user["name"] as string;
            // Only the text before the first space is kept. A name with no space is kept whole.
            name = name.Split(' ')[0]; //getting the first name
            // CurrentId stays empty until OnGetScoreComplete has stored the player's id, so before
            // that no row gets the " (me)" mark.
            if (CurrentId.ToString() == id)
            {
                name += " (me)";
            }
            // A whole-number double prints without decimals, so 350 becomes "350".
            Score.Add(points.ToString());
            Name.Add(name);

        }
        
        
        //NOW GIVING IT TO THE LEADERBOARDS

        Debug.Log("GIVING ENTRIES TO THE LEADERBOARDS");
        // Name and Score are parallel lists, so index i in each belongs to the same row.
        LeaderboardsScript.Instance.GiveEntries(Name, Score);

    }
    public void GetMyScore()
    {
        // This requests the current player's own score entries, and the reply goes to
        // OnGetScoreComplete.
        Facebook.instance.graphRequest("me/scores", HTTPVerb.GET , OnGetScoreComplete);
    }

    /// <summary>
    /// Reads the first entry in "data"; a failed request, or no entry, as for a player with no
    /// score yet, goes straight on to the leaderboard.
    /// </summary>
    void OnGetScoreComplete(string error, object result)
    {
        Debug.Log("SCORE COMPLETED");
        Debug.Log(result);

        Debug.Log("Error: " + error);

        Prime31.JsonObject dataDict = result as Prime31.JsonObject;
        // scoreData is null when the result is not an object or lacks "data". The check below
        // therefore covers a wrong shape as well as an empty list.
        Prime31.JsonArray scoreData = dataDict != null && dataDict.ContainsKey("data") ? dataDict["data"] as Prime31.JsonArray : null;
        if (error != null || scoreData == null || scoreData.Count == 0)
        {
            GetLeaderBoard();
            return;
        }
        //first item
        Prime31.JsonObject scoreObject = scoreData[0] as Prime31.JsonObject;
        //user object
        Prime31.JsonObject user = scoreObject["user"] as Prime31.JsonObject;


        //print types
        Debug.Log(scoreObject["score"].GetType());
        Debug.Log(user["id"].GetType());
        Debug.Log(user["name"].GetType());

        //set the details
        long score = (long)scoreObject["score"];
        string id = user["id"] as string;
        string name = user["name"] as string;
        name = name.Split(' ')[0]; //getting the first name
        // The best score only ever goes up here. For example, if BestScore is 500 and the server
        // reports 800, BestScore becomes 800; a server value of 300 leaves it at 500.
        if (score > BestScore)
        {
            BestScore = (int)score;
        }
        CurrentId = id;
        Username = name;


        Debug.Log("Score: " + BestScore);
        Debug.Log("Name: " + Username);
        
        // The leaderboard is requested only after CurrentId is set, so that OnLeaderboardComplete
        // can mark the player's own row.
        GetLeaderBoard();
        

        
    }
    #endregion
}
